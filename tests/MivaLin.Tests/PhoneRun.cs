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
        public static Task<string> Run(params string[] commands) => Run(null, commands);

        /// <summary>The same, with <paramref name="before"/> called with the server URL before the phone starts
        /// (e.g. for what another device or the cashier does on the server).</summary>
        public static Task<string> Run(Func<string, Task> before, params string[] commands) => RunSessions(null, null, before, commands);

        /// <summary>As Run, with environment settings ("NAME=value") for the phone, e.g. MIVALIN_SCALE=wifi.</summary>
        public static Task<string> RunWith(string[] settings, params string[] commands) => RunSessions(null, settings, null, commands);

        /// <summary>As Run, with more server arguments (e.g. --data SEED), phone environment settings ("NAME=value"),
        /// a call that gets the server's URL before the phone starts, and the phone started once per session: each
        /// session is the app started afresh on the same app data against the same server.</summary>
        public static async Task<string> RunSessions(string[] serverArgs, string[] environment, Func<string, Task> atServer, params string[][] sessions)
        {
            var server = MivaLin.Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" }.Concat(serverArgs ?? new string[0]).ToArray());
            await server.StartAsync();
            if (atServer != null) await atServer(server.Urls.First());
            var data = Path.Combine(Path.GetTempPath(), "mivalin-test-" + Guid.NewGuid().ToString("N"));
            var all = "";
            try
            {
                foreach (var commands in sessions)
                {
                    var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll") + "\"")
                    {
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        WorkingDirectory = AppContext.BaseDirectory,
                    };
                    start.Environment["MIVALIN_SERVER"] = server.Urls.First();
                    start.Environment["ANDROID_APP_DATA"] = data;
                    foreach (var setting in environment ?? new string[0]) start.Environment[setting.Split('=')[0]] = setting.Substring(setting.IndexOf('=') + 1);
                    using (var phone = Process.Start(start))
                    {
                        var output = phone.StandardOutput.ReadToEndAsync();
                        var errors = phone.StandardError.ReadToEndAsync();
                        foreach (var command in commands) await phone.StandardInput.WriteLineAsync(command);
                        await phone.StandardInput.WriteLineAsync("quit");
                        if (!phone.WaitForExit(180000)) phone.Kill(true);
                        all += await output + await errors;
                    }
                }
                return all;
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
