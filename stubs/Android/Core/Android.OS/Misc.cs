// Stand-in for the Android platform: Android.OS build info, environment, battery, strict mode, file descriptors, AsyncTask.
using System;
using System.Threading.Tasks;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33,
        CurDevelopment = 10000,
    }

    public sealed class Build
    {
        public static string Manufacturer { get; set; } = "MivaLin";
        public static string Model { get; set; } = "Host";
        public static string Brand { get; set; } = "MivaLin";
        public static string Device { get; set; } = "host";
        public static string Serial { get; set; } = "0000";

        public sealed class VERSION
        {
            /// <summary>The API level the stand-in plays: Android 10 (29).</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
            public static string Codename { get; set; } = "REL";
            public static string Release { get; set; } = "10";
        }
    }

    public sealed class Environment
    {
        public static string DirectoryDownloads => "Download";
        public static string DirectoryDocuments => "Documents";
        public static string DirectoryPictures => "Pictures";
        public static string MediaMounted => "mounted";
        public static string ExternalStorageState => MediaMounted;
        /// <summary>
        /// Both return the app's own external files folder here, not the shared storage root or
        /// shared public folders that Android returns.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => Android.App.Application.Context.GetExternalFilesDir(null);
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Android.App.Application.Context.GetExternalFilesDir(type);
    }

    public enum BatteryPlugged { Ac = 1, Usb = 2, Wireless = 4 }

    public enum BatteryStatus { Unknown = 1, Charging = 2, Discharging = 3, NotCharging = 4, Full = 5 }

    public sealed class BatteryManager
    {
        public const string ExtraLevel = "level";
        public const string ExtraScale = "scale";
        public const string ExtraStatus = "status";
        public const string ExtraPlugged = "plugged";
    }

    public enum ParcelFileMode { ReadOnly = 268435456, WriteOnly = 536870912, ReadWrite = 805306368, Create = 134217728, Truncate = 67108864 }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        ParcelFileDescriptor(string path) { Path = path; }

        /// <summary>The file it opens.</summary>
        public string Path { get; }

        public static ParcelFileDescriptor Open(Java.IO.File file, [Android.Runtime.GeneratedEnum] ParcelFileMode mode)
        {
            if (!file.Exists() && (mode & ParcelFileMode.Create) == 0) throw new Java.IO.FileNotFoundException(file.Path);
            // No file is opened or created here, even with Create; only the path is kept, and
            // Close does nothing.
            return new ParcelFileDescriptor(file.AbsolutePath);
        }

        public void Close() { }
    }

    public sealed class StrictMode
    {
        public static VmPolicy CurrentVmPolicy { get; private set; }
        public static void SetVmPolicy(VmPolicy policy) => CurrentVmPolicy = policy;

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public Builder() { }
                public Builder DetectAll() => this;
                public Builder PenaltyLog() => this;
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public sealed class LocaleList : Java.Lang.Object
    {
        readonly Java.Util.Locale[] locales;
        public LocaleList(params Java.Util.Locale[] list) { locales = list ?? new Java.Util.Locale[0]; }
        public Java.Util.Locale Get(int index) => locales[index];
        public int Size() => locales.Length;
        public bool IsEmpty => locales.Length == 0;
        public static LocaleList Default => new LocaleList(Java.Util.Locale.Default);
        public string ToLanguageTags() => string.Join(",", System.Array.ConvertAll(locales, l => l.ToLanguageTag()));
        public override string ToString() => "[" + string.Join(",", System.Array.ConvertAll(locales, l => l.ToString())) + "]";
    }

    public abstract class AsyncTask : Java.Lang.Object
    {
        public AsyncTaskStatus Status { get; protected set; } = AsyncTaskStatus.Pending;
        public bool IsCancelled { get; protected set; }
        /// <summary>
        /// Always true and never interrupts the background work; Android returns false when the
        /// task already finished or was cancelled.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning) { IsCancelled = true; return true; }
    }

    public enum AsyncTaskStatus { Pending, Running, Finished }

    /// <summary>RunInBackground on the thread pool, OnPostExecute back on the UI thread.</summary>
    public abstract class AsyncTask<TParams, TProgress, TResult> : AsyncTask
    {
        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnPreExecute() { }
        protected virtual void OnPostExecute(TResult result) { }
        protected virtual void OnProgressUpdate(params TProgress[] values) { }
        protected virtual void OnCancelled() { }

        protected void PublishProgress(params TProgress[] values) => Looper.MainLooper.Post(() => OnProgressUpdate(values), 0);

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            // No status check here, so a second Execute runs again; Android throws
            // IllegalStateException unless the task is pending.
            Status = AsyncTaskStatus.Running;
            OnPreExecute();
            Task.Run(() =>
            {
                var result = RunInBackground(@params);
                Looper.MainLooper.Post(() =>
                {
                    Status = AsyncTaskStatus.Finished;
                    if (IsCancelled) OnCancelled(); else OnPostExecute(result);
                }, 0);
            });
            return this;
        }
    }
}
