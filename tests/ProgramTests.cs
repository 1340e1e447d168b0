/*
 * Starts the resume-parser stub and the client as child dotnet processes and checks what the
 * client prints. One test waits until the stub reports it is listening, runs the client and then
 * kills the stub. The other runs the client with nothing on the port and expects the connection
 * error.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // One class, so that its tests run one after another and share port 7256.
    public class ProgramTests
    {
        static Process Start(string project, string folder)
        {
            // Runs the project's built dll from the test output directory, in the given working
            // directory.
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, project + ".dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            Process process = Process.Start(info);
            // With standard input closed, any read by the child ends at once instead of blocking.
            process.StandardInput.Close();
            return process;
        }

        // Runs the client from a folder that holds the resume that Program.Main names (under Linux a file of that very name).
        static string RunClient()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // The file holds 1234 zero bytes, so the stub's reply should report fileLength 1234.
            File.WriteAllBytes(Path.Combine(folder, @"C:\Resumes\5.doc"), new byte[1234]);
            using (Process client = Start("ConsoleAppWebApi", folder))
            {
                // Reading all output before waiting keeps a full output pipe from stalling the
                // child.
                string output = client.StandardOutput.ReadToEnd();
                client.WaitForExit();
                Assert.Equal(0, client.ExitCode);
                return output;
            }
        }

        [Fact]
        public void PrintsTheBackEndsReplyFieldByField()
        {
            using (Process backEnd = Start("ResumeParser", AppContext.BaseDirectory))
            {
                try
                {
                    string line;
                    do
                    {
                        line = backEnd.StandardOutput.ReadLine();
                        // A null line means the stub exited before listening, so the test fails
                        // instead of looping forever.
                        Assert.NotNull(line);
                    } while (!line.Contains("Now listening on: https://localhost:7256"));

                    string[] lines = RunClient().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
                    Assert.StartsWith("JSON response: {", lines[0]);
                    // One JSON line plus one line for each of the four fields in the stub's reply.
                    Assert.Equal(5, lines.Length);
                    Assert.Contains("fileLength: 1234", lines);
                    Assert.Contains("customerId: YOUR_CUSTOMER_ID", lines);
                }
                finally
                {
                    // Killing the stub here frees port 7256 for the other test.
                    backEnd.Kill();
                    backEnd.WaitForExit();
                }
            }
        }

        [Fact]
        public void PrintsTheConnectionFailureWithNoBackEnd()
        {
            // The client must still exit with code 0, which RunClient asserts.
            Assert.Equal("Connection refused (localhost:7256)", RunClient().Trim());
        }
    }
}
