using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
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
        public static Task<string> RunSessions(string[] serverArgs, string[] environment, Func<string, Task> atServer, params string[][] sessions) =>
            RunSessions(serverArgs, environment, atServer, null, sessions);

        /// <summary>As Run; a command "@" is not sent to the phone: when the phone has done the commands before it,
        /// <paramref name="atMark"/> gets the server URL and what was printed so far (e.g. to play the cashier).</summary>
        public static Task<string> RunMarked(Func<string, string, Task> atMark, params string[] commands) => RunSessions(null, null, null, atMark, commands);

        /// <summary>As RunMarked, with more server arguments (e.g. --data SEED).</summary>
        public static Task<string> RunMarked(string[] serverArgs, Func<string, string, Task> atMark, params string[] commands) => RunSessions(serverArgs, null, null, atMark, commands);

        static async Task<string> RunSessions(string[] serverArgs, string[] environment, Func<string, Task> atServer, Func<string, string, Task> atMark, params string[][] sessions)
        {
            // Port 0 lets the system pick a free port. server.Urls holds the real address only
            // after StartAsync, so every use of it comes after that. Any extra server arguments
            // follow --urls.
            var server = MivaLin.Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" }.Concat(serverArgs ?? new string[0]).ToArray());
            await server.StartAsync();
            if (atServer != null) await atServer(server.Urls.First());
            // All sessions share one app data folder, so a later session starts on what earlier
            // ones stored. The finally block deletes it.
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
                    // The name ends at the first '=' and the value is everything after it, so a
                    // value may hold '=' itself. A setting without '=' sets a variable whose name
                    // and value are both the whole text.
                    foreach (var setting in environment ?? new string[0]) start.Environment[setting.Split('=')[0]] = setting.Substring(setting.IndexOf('=') + 1);
                    using (var phone = Process.Start(start))
                    {
                        var printed = new StringBuilder();
                        // Output is read on its own thread for the whole run. The lock is needed
                        // because the "@" path and Count read printed while this thread appends to
                        // it.
                        var output = Task.Factory.StartNew(() => { string line; while ((line = phone.StandardOutput.ReadLine()) != null) lock (printed) printed.Append(line).Append('\n'); },
                            TaskCreationOptions.LongRunning); // its own thread: the in-process server keeps the pool's
                        var errors = phone.StandardError.ReadToEndAsync();
                        int screens = 0;
                        foreach (var command in commands)
                        {
                            // Every "screen" is counted so that "@" knows how many "> screen"
                            // echoes must be printed before its own has come.
                            if (command == "screen") screens++;
                            if (command == "@" && atMark != null)
                            {
                                await phone.StandardInput.WriteLineAsync("screen"); await phone.StandardInput.FlushAsync(); screens++;
                                // This waits up to 1800 × 100 ms = 3 minutes for the echo of the
                                // screen just asked for. It stops early if the phone exits.
                                for (int i = 0; i < 1800 && !phone.HasExited && Count(printed, "\n> screen\n") < screens; i++) await Task.Delay(100);
                                // This repeats until the length stays the same across a 500 ms
                                // wait.
                                for (int length = -1; length != printed.Length;) { lock (printed) length = printed.Length; await Task.Delay(500); } // the screen printed whole
                                string sofar; lock (printed) sofar = printed.ToString();
                                // atMark sees the output of earlier sessions followed by this
                                // session's output so far.
                                await atMark(server.Urls.First(), all + sofar);
                                continue;
                            }
                            await phone.StandardInput.WriteLineAsync(command);
                        }
                        await phone.StandardInput.WriteLineAsync("quit");
                        // After 180000 ms = 3 minutes, the phone and its child processes are
                        // killed.
                        if (!phone.WaitForExit(180000)) phone.Kill(true);
                        await output;
                        // Standard error of each session is appended after its standard output.
                        all += printed + await errors;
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

        static int Count(StringBuilder printed, string marker)
        {
            string text; lock (printed) text = printed.ToString();
            // The search resumes one character past each hit, so overlapping markers are each
            // counted.
            int n = 0; for (int at = text.IndexOf(marker, StringComparison.Ordinal); at >= 0; at = text.IndexOf(marker, at + 1, StringComparison.Ordinal)) n++;
            return n;
        }

        /// <summary>The screen printed after the last command (or at the start, when there was none).</summary>
        public static string LastScreen(string output)
        {
            // The search for the last "== " screen header looks back from the "> quit" echo, so
            // nothing printed at quit is taken. It looks from the end when quit is missing or at
            // position 0.
            var at = output.LastIndexOf("\n== ", output.LastIndexOf("\n> quit", StringComparison.Ordinal) is int q && q > 0 ? q : output.Length, StringComparison.Ordinal);
            // The result starts at the echo of the command that printed that screen, or at the
            // very start when no command came before it.
            var begin = output.LastIndexOf("\n> ", at, StringComparison.Ordinal);
            return output.Substring(begin < 0 ? 0 : begin);
        }
    }
}
