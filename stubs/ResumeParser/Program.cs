// Stand-in for the resume-parsing back end, which can't be had here: it serves POST /Resume/ParseResume
// on https://localhost:7256, reads the form, parses nothing and refuses every customer id and secret key,
// as the service's licence check stays in force.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ResumeParser
{
    class Program
    {
        static void Main(string[] args)
        {
            WebApplication app = WebApplication.Create(args);
            app.MapPost("/Resume/ParseResume", (IFormFile file, [FromForm] string CustomerID, [FromForm] string SecretKey) =>
                Results.Json(new
                {
                    error = "Customer ID or secret key refused",
                    fileName = file.FileName,
                    fileLength = file.Length,
                    customerId = CustomerID
                }, statusCode: StatusCodes.Status401Unauthorized)).DisableAntiforgery();
            app.Run("https://localhost:7256");
        }
    }
}
