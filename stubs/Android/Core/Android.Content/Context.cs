// Stand-in for the Android platform: Android.Content.Context and ContextWrapper.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768, MultiProcess = 4 }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string WindowService = "window";
        public const string WifiService = "wifi";
        public const string LocationService = "location";
        public const string PowerService = "power";
        public const string AudioService = "audio";
        public const string VibratorService = "vibrator";
        public const string TelephonyService = "phone";
        public const string ClipboardService = "clipboard";
        public const string BluetoothService = "bluetooth";
        public const string NotificationService = "notification";
        public const string JobSchedulerService = "jobscheduler";

        /// <summary>System services by name: the host may register its own; unknown names are created from
        /// the stand-in's types (e.g. "connectivity" → Android.Net.ConnectivityManager) when such a type exists.</summary>
        public static readonly Dictionary<string, Func<Context, Java.Lang.Object>> SystemServices = new Dictionary<string, Func<Context, Java.Lang.Object>>
        {
            [InputMethodService] = c => Android.Views.InputMethods.InputMethodManager.Instance,
            [LayoutInflaterService] = c => Android.Views.LayoutInflater.From(c),
            [ActivityService] = c => new Android.App.ActivityManager(),
            [WindowService] = c => Android.Views.WindowManager.Instance,
            [ConnectivityService] = c => Create("Android.Net.ConnectivityManager"),
            [JobSchedulerService] = c => Android.App.Job.JobScheduler.Instance,
        };

        static Java.Lang.Object Create(string typeName)
        {
            var t = typeof(Context).Assembly.GetType(typeName);
            return t == null ? null : Activator.CreateInstance(t, true) as Java.Lang.Object;
        }

        static Resources sharedResources;

        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Resources Resources => sharedResources ?? (sharedResources = Resources.System);
        public virtual AssetManager Assets { get; } = new AssetManager();
        public virtual string PackageName => Android.App.ActivityHost.PackageName;
        public virtual Context ApplicationContext => (Context)Android.App.Application.Current ?? this;
        public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager();
        public virtual Resources.Theme Theme { get; } = new Resources.Theme();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (SystemServices)
                return name != null && SystemServices.TryGetValue(name, out var factory) ? factory(this) : null;
        }

        public TypedArray ObtainStyledAttributes(int[] attrs) => TypedArray.From(null, attrs, Resources);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => TypedArray.From(set, attrs, Resources);
        /// <summary>
        /// The default style attribute, the style resource and the theme are ignored here, so only
        /// attributes written in the XML get values, unlike Android.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => TypedArray.From(set, attrs, Resources);
        /// <summary>
        /// The style resource is ignored, so every entry is empty here, where Android reads the
        /// values from that style.
        /// </summary>
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => TypedArray.From(null, attrs, Resources);

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public virtual void StartActivity(Intent intent) => Android.App.ActivityHost.StartActivity(this, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void SendBroadcast(Intent intent) => BroadcastReceiver.Send(this, intent);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => BroadcastReceiver.Register(receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastReceiver.Unregister(receiver);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        /// <summary>Every permission is granted.</summary>
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;
        public virtual Android.Content.PM.Permission CheckCallingOrSelfPermission(string permission) => Android.Content.PM.Permission.Granted;

        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
        public Android.Content.Res.ColorStateList GetColorStateList(int id) => Resources.GetColorStateList(id);

        /// <summary>A context like this one whose resources have the given configuration (e.g. another locale).</summary>
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => new ConfigurationContext(this, overrideConfiguration);

        sealed class ConfigurationContext : ContextWrapper
        {
            readonly Resources resources;
            public ConfigurationContext(Context @base, Configuration configuration) : base(@base) { resources = new Resources(@base.Resources, configuration); }
            public override Resources Resources => resources;
        }

        /// <summary>The app's data folder: $ANDROID_APP_DATA, else mivalin-app under the user's temp folder.</summary>
        public static string DataRoot
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("ANDROID_APP_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "mivalin-app");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        static Java.IO.File Folder(params string[] parts)
        {
            var path = Path.Combine(DataRoot, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual Java.IO.File FilesDir => Folder("files");
        public virtual Java.IO.File CacheDir => Folder("cache");
        public virtual Java.IO.File ExternalCacheDir => Folder("external", "cache");
        public virtual Java.IO.File GetExternalFilesDir(string type) => type == null ? Folder("external", "files") : Folder("external", "files", type);
        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => Folder("app_" + name);
    }

    /// <summary>
    /// Only Resources and context attachment are forwarded to the base context in this stub;
    /// Android's ContextWrapper passes every call on to it, including system services, files and
    /// the package name.
    /// </summary>
    public class ContextWrapper : Context
    {
        Context baseContext;

        public ContextWrapper(Context @base) { baseContext = @base; }
        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context BaseContext => baseContext ?? this;

        protected virtual void AttachBaseContext(Context @base) { baseContext = @base; }

        /// <summary>Lets the host attach the base context as Android's ActivityThread does before OnCreate.</summary>
        public void Attach(Context @base) { AttachBaseContext(@base); }

        public override Resources Resources => baseContext != null && baseContext != this ? baseContext.Resources : base.Resources;
    }
}
