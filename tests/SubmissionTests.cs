/*
 * Starts the stub publish service as a child process with a password and an output folder, waits
 * until its console shows it is listening, then runs the built client under mono and collects
 * everything the client prints. The stub is killed in a finally block on every path. One test
 * checks the client's printed output against what the stub returns and stores for a good password.
 * The other checks that a wrong password yields the login failure followed by the timing lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Valvitec.JailData.Exchange.TestClient.Tests
{
    // Runs the built program as a user does against the publish service stand-in in stubs/,
    // which needs stubs/setup-certs.sh to have been run first.
    public class SubmissionTests
    {
        /// <summary>
        /// Four levels up from a test output folder such as tests/bin/Debug/netX/ is the project
        /// root; the stub's dll path and the client's src/bin folder are both resolved from it.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        static string Submit(string stubPassword, string folder)
        {
            var stub = Start("dotnet", "stubs/PublishService/bin/Debug/net10.0/PublishService.dll " + stubPassword + " " + folder, Root);
            try
            {
                // Blocks until the stub logs its listening line, so the client never connects
                // before the port is open; if the stub exits first, ReadLine gives null and this
                // throws instead of looping forever.
                while (!stub.StandardOutput.ReadLine().Contains("Now listening")) { }
                var client = Start("mono", "TestClient.exe", Path.Combine(Root, "src/bin/Debug/net48"));
                // Sends one empty line on standard input; ReadToEnd then returns only once the
                // client has closed its output, so the whole run is captured.
                client.StandardInput.WriteLine();
                string output = client.StandardOutput.ReadToEnd();
                client.WaitForExit();
                return output;
            }
            finally
            {
                // The stub's app.Run never returns by itself, so it must be killed here, even when
                // the client or an assertion fails.
                stub.Kill();
                stub.WaitForExit();
            }
        }

        static Process Start(string file, string arguments, string directory)
        {
            var info = new ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = directory, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true
            };
            return Process.Start(info);
        }

        [Fact]
        public void PublishesTheSampleRequestAndPrintsTheReply()
        {
            // A fresh folder for each run, so Assert.Single below sees only the file that this
            // submission stored.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string output = Submit("test-password", folder);

            int reply = output.IndexOf("<Received>PublishMessageContainer</Received>");
            Assert.True(reply > 0, output);
            Assert.Contains("<Items>2</Items>", output);
            // The end time must come after the reply, proving it is printed once the response has
            // arrived.
            Assert.True(output.IndexOf("-- SUBMISSION END TIME:") > reply, output);
            Assert.Contains("-- ELAPSED TIME:", output);
            // The stub names each file by timestamp and echoes that name in StoredAs, so exactly
            // one file must exist and its name must appear in the output.
            string kept = Assert.Single(Directory.GetFiles(folder));
            Assert.Contains("<StoredAs>" + Path.GetFileName(kept) + "</StoredAs>", output);
        }

        [Fact]
        public void WrongPasswordPrintsTheLoginFailureAndStillTheTimes()
        {
            // The stub rejects the password before saving anything, so the shared temp folder gets
            // no file.
            string output = Submit("another-password", Path.GetTempPath());

            int fault = output.IndexOf("Login failed");
            Assert.True(fault > 0, output);
            Assert.True(output.IndexOf("-- SUBMISSION END TIME:") > fault, output);
            Assert.Contains("-- ELAPSED TIME:", output);
        }
    }
}
