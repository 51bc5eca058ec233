// Stand-in for the Android platform: small namespaces the code names (annotations, provider settings, hardware, media,
// job service), as plain C#.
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
