using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MivaLin.Tests
{
    /// <summary>
    /// Runs the program from its own start: the server replacement (stubs/Server) in this process on a free port,
    /// and the host program that plays the phone (stubs/AndroidHost) as a child process with its own app data,
    /// fed with commands, one a line. Returns what it printed: the screen after each command.
    /// </summary>
    public static class PhoneRun
    {
        public static Task<string> Run(params string[] commands) => Run(url => Task.FromResult(commands));

        /// <summary>As Run, with a first step that gets the server's URL (to prepare what another device or the
        /// staff would have done) and gives the commands.</summary>
        public static async Task<string> Run(Func<string, Task<string[]>> prepare)
        {
            var server = MivaLin.Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await server.StartAsync();
            var data = Path.Combine(Path.GetTempPath(), "mivalin-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                var commands = await prepare(server.Urls.First());
                var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll") + "\"")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = AppContext.BaseDirectory,
                };
                start.Environment["MIVALIN_SERVER"] = server.Urls.First();
                start.Environment["ANDROID_APP_DATA"] = data;
                using (var phone = Process.Start(start))
                {
                    var output = phone.StandardOutput.ReadToEndAsync();
                    var errors = phone.StandardError.ReadToEndAsync();
                    foreach (var command in commands) await phone.StandardInput.WriteLineAsync(command);
                    await phone.StandardInput.WriteLineAsync("quit");
                    if (!phone.WaitForExit(180000)) phone.Kill(true);
                    return await output + await errors;
                }
            }
            finally
            {
                await server.StopAsync();
                await server.DisposeAsync();
                if (Directory.Exists(data)) Directory.Delete(data, true);
            }
        }

        /// <summary>The screen printed after the last command (or at the start, when there was none).</summary>
        public static string LastScreen(string output)
        {
            var at = output.LastIndexOf("\n== ", output.LastIndexOf("\n> quit", StringComparison.Ordinal) is int q && q > 0 ? q : output.Length, StringComparison.Ordinal);
            var begin = output.LastIndexOf("\n> ", at, StringComparison.Ordinal);
            return output.Substring(begin < 0 ? 0 : begin);
        }
    }
}
