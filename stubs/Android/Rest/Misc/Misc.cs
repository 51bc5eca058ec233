// Stand-in for the Android platform: small namespaces the code names (annotations, provider settings, hardware, media,
// job service and scheduler), as plain C#.
using System;
using Android.App;

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class TargetApiAttribute : Attribute
    {
        public TargetApiAttribute() { }
        public int Value { get; set; }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocaleSettings = "android.settings.LOCALE_SETTINGS";
    }
}

namespace Android.Hardware
{
    public enum SensorType { Accelerometer = 1, MagneticField = 2, Light = 5, Proximity = 8 }
}

namespace Android.Hardware.Fingerprints
{
    // This machine has no fingerprint reader.
    public class FingerprintManager : Java.Lang.Object
    {
    }
}

namespace Android.Hardware.Display
{
    public class DisplayManager : Java.Lang.Object
    {
    }
}

namespace Android.Media
{
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }
}

namespace Android.App.Job
{
    public sealed class JobParameters : Java.Lang.Object
    {
        public JobParameters(int jobId) { JobId = jobId; }
        public int JobId { get; }
    }

    // A job the system starts (OnStartJob) and the job reports finished (JobFinished).
    public abstract class JobService : Service
    {
        protected JobService() { }

        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);

        public event Action<JobParameters, bool> Finished;

        public void JobFinished(JobParameters @params, bool wantsReschedule) => Finished?.Invoke(@params, wantsReschedule);
    }

    public enum NetworkType { None = 0, Any = 1, Unmetered = 2, NotRoaming = 3, Cellular = 4 }

    // A job to schedule: its id, its JobService, how often it runs.
    public class JobInfo : Java.Lang.Object
    {
        public int Id { get; private set; }
        public Android.Content.ComponentName Service { get; private set; }
        public long IntervalMillis { get; private set; }
        public bool IsPeriodic => IntervalMillis > 0;
        public NetworkType NetworkType { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly JobInfo job = new JobInfo();
            public Builder(int jobId, Android.Content.ComponentName jobService) { job.Id = jobId; job.Service = jobService; }
            public Builder SetPeriodic(long intervalMillis) { job.IntervalMillis = intervalMillis; return this; }
            public Builder SetRequiredNetworkType(NetworkType networkType) { job.NetworkType = networkType; return this; }
            public JobInfo Build() => job;
        }
    }

    // The system's job scheduler (Context.JobSchedulerService): keeps the scheduled jobs, one per id. Android starts
    // them when their time comes; here the phone does when the host asks (RunAll): each job's JobService is created
    // on the application's context and its OnStartJob called on the main thread.
    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultFailure = 0, ResultSuccess = 1;
        public static JobScheduler Instance { get; } = new JobScheduler();

        readonly System.Collections.Generic.Dictionary<int, JobInfo> jobs = new System.Collections.Generic.Dictionary<int, JobInfo>();

        public int Schedule(JobInfo job)
        {
            lock (jobs) jobs[job.Id] = job;
            return ResultSuccess;
        }

        public void Cancel(int jobId) { lock (jobs) jobs.Remove(jobId); }
        public void CancelAll() { lock (jobs) jobs.Clear(); }
        public System.Collections.Generic.IList<JobInfo> AllPendingJobs { get { lock (jobs) return new System.Collections.Generic.List<JobInfo>(jobs.Values); } }

        /// <summary>Starts every scheduled job now, as when its period comes round; returns the services started.</summary>
        public static System.Collections.Generic.IList<string> RunAll()
        {
            var started = new System.Collections.Generic.List<string>();
            foreach (var job in Instance.AllPendingJobs)
            {
                if (!(job.Service?.Type != null && Activator.CreateInstance(job.Service.Type) is JobService service)) continue;
                service.Attach(Application.Context);
                service.OnCreate();
                service.OnStartJob(new JobParameters(job.Id));
                started.Add(job.Service.ClassName);
            }
            return started;
        }
    }
}

namespace Android.Icu.Text
{
    // ICU number formatting with a Java pattern such as "#,##0.00", over .NET's custom numeric format.
    public class DecimalFormat : Java.Lang.Object
    {
        public DecimalFormat(string pattern) { Pattern = pattern; }
        public string Pattern { get; }
        public string Format(double number) => number.ToString(Pattern, System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Android.Icu.Number
{
    public enum NumberFormatterRoundingMode { Ceiling = 0, Floor = 1, Down = 2, Up = 3, HalfEven = 4, HalfDown = 5, HalfUp = 6 }
}

namespace Android.Renderscripts
{
    public class RenderScript : Java.Lang.Object
    {
        RenderScript() { }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.Bluetooth
{
    public enum BluetoothProfileState { Disconnected = 0, Connecting = 1, Connected = 2, Disconnecting = 3 }
}
