// Stand-in for the Android platform: java.lang.Thread, JavaSystem, Character over .NET.
using System;

namespace Java.Lang
{
    public class Thread : Object, IRunnable
    {
        readonly IRunnable target;
        readonly Action action;
        System.Threading.Thread thread;

        public Thread() { }
        public Thread(string name) { Name = name; }
        public Thread(IRunnable runnable) { target = runnable; }
        public Thread(Action action) { this.action = action; }
        public Thread(IRunnable runnable, string name) { target = runnable; Name = name; }

        public string Name { get; set; }
        public bool IsAlive => thread != null && thread.IsAlive;
        /// <summary>
        /// Defaults to background here; in Java a new thread inherits the daemon status of the
        /// thread that creates it.
        /// </summary>
        public bool Daemon { get; set; } = true;

        public virtual void Run()
        {
            if (target != null) target.Run();
            else action?.Invoke();
        }

        public void Start()
        {
            thread = new System.Threading.Thread(Run) { IsBackground = Daemon, Name = Name };
            thread.Start();
        }

        public void Join() => thread?.Join();
        public void Interrupt() => thread?.Interrupt();

        public static void Sleep(long millis) => System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
    }

    public static class JavaSystem
    {
        /// <summary>
        /// Reads the environment variable JAVA_PROPERTY_ followed by the key with dots as
        /// underscores; Java reads its system properties instead.
        /// </summary>
        public static string GetProperty(string key) => Environment.GetEnvironmentVariable("JAVA_PROPERTY_" + key?.Replace('.', '_'));
        public static string GetProperty(string key, string defaultValue) => GetProperty(key) ?? defaultValue;
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public static long NanoTime() => System.Diagnostics.Stopwatch.GetTimestamp() * (1_000_000_000L / System.Diagnostics.Stopwatch.Frequency);
        public static void Gc() => GC.Collect();
    }

    public static class Character
    {
        public static bool IsDigit(char c) => char.IsDigit(c);
        public static bool IsLetter(char c) => char.IsLetter(c);
        public static bool IsLetterOrDigit(char c) => char.IsLetterOrDigit(c);
        public static bool IsWhitespace(char c) => char.IsWhiteSpace(c);
    }
}
