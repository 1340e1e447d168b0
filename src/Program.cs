/*
 * Uploads one resume file as a multipart form, with a customer id and secret key, to a
 * resume-parsing HTTP endpoint. It prints the raw reply and, when the reply starts like a JSON
 * object, each top-level property. Main blocks on the async call, so the program ends only after
 * the output and a console read.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ConsoleAppWebApi 
{
    class Program
    {
        /// <summary>
        /// Main passes these on, and they are sent as the CustomerID and SecretKey form fields.
        /// </summary>
        static string _customerId = "YOUR_CUSTOMER_ID";
        static string _secretKey = "YOUR_SECRET_KEY";
        static void Main(string[] args)
        {
            string resumeFilePath = @"C:\Resumes\5.doc";
            //Note: please set your own customer id and secret key
            SendResumeAsync(resumeFilePath, _customerId, _secretKey).GetAwaiter().GetResult();
        }

        public static async Task SendResumeAsync(string resumeFilePath, string customerId, string secretKey)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                // Five minutes replaces the default timeout; past it PostAsync throws and the
                // catch prints the message.
                httpClient.Timeout = TimeSpan.FromMinutes(5);
                using (var content = new MultipartFormDataContent())
                {
                    // The file is opened outside the try, so a missing path throws out of the
                    // method uncaught.
                    using (var fileStream = File.OpenRead(resumeFilePath))
                    {

                        try
                        {
                            content.Add(new StreamContent(fileStream), "file", Path.GetFileName(resumeFilePath));
                            content.Add(new StringContent(customerId), "CustomerID");
                            content.Add(new StringContent(secretKey), "SecretKey");
                            //Note: If you have changed the default port number, please edit here manually.

                            var response = await httpClient.PostAsync("https://localhost:7256/Resume/ParseResume", content);
                            var jsonResponse = await response.Content.ReadAsStringAsync();
                            Console.WriteLine("JSON response: " + jsonResponse);

                            // Check if the jsonResponse is a JSON object before processing it
                            if (jsonResponse.Trim().StartsWith("{"))
                            {
                                JObject jsonObject = JObject.Parse(jsonResponse);

                                // Iterate over the properties of the JSON object and print them to the console
                                foreach (var property in jsonObject.Properties())
                                {
                                    Console.WriteLine($"{property.Name}: {property.Value}");
                                }
                            }
                            else
                            {
                                Console.WriteLine("Error: " + jsonResponse);
                            }
                            // Waits for input so the console output stays visible.
                            Console.Read();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                            Console.Read();
                        }
                    }
                }
            }
        }
    }

}
