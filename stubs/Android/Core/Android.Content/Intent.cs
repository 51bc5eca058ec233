// Stand-in for the Android platform: Android.Content.Intent with its extras, ComponentName, IntentFilter.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionPowerConnected = "android.intent.action.ACTION_POWER_CONNECTED";
        public const string ActionPowerDisconnected = "android.intent.action.ACTION_POWER_DISCONNECTED";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The context argument is ignored; the component's package comes from the host's package
        /// name, where Android takes it from the given context.
        /// </summary>
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent other)
        {
            if (other == null) return;
            Action = other.Action; Data = other.Data; ComponentType = other.ComponentType; Flags = other.Flags; Type = other.Type;
            if (other.extras != null) extras = new Bundle(other.extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }

        /// <summary>The Activity (or Service) class this intent names explicitly.</summary>
        public Type ComponentType { get; set; }
        public ComponentName Component => ComponentType == null ? null : new ComponentName(Android.App.ActivityHost.PackageName, ComponentType.FullName);

        public Bundle Extras => extras == null ? null : new Bundle(extras);
        Bundle E => extras ?? (extras = new Bundle());

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetClass(Context context, Type type) { ComponentType = type; return this; }

        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { E.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { E.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, Android.Net.Uri value) { E.Values[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { E.PutStringArray(name, value); return this; }
        public Intent PutExtras(Bundle extras) { E.PutAll(extras); return this; }

        public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => extras == null ? defaultValue : extras.GetLong(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => extras == null ? defaultValue : extras.GetDouble(name, defaultValue);
        public Bundle GetBundleExtra(string name) => extras?.GetBundle(name);
        public IParcelable GetParcelableExtra(string name) => extras?.GetParcelable(name);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        public int DescribeContents() => 0;
        /// <summary>
        /// Only the extras are written here, where Android also writes the action, data, type,
        /// flags and component.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) => dest.WriteBundle(extras);

        public override string ToString() => "Intent { " + (Action ?? ComponentType?.FullName) + " }";
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string package, string className) { PackageName = package; ClassName = className; }
        public ComponentName(Context context, Java.Lang.Class cls) : this(context?.PackageName, cls.Name) { Type = cls.Type; }
        /// <summary>The component's .NET class, when it was named by its class.</summary>
        public System.Type Type { get; }
        public string PackageName { get; }
        public string ClassName { get; }
        public string ShortClassName => ClassName;
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public void AddAction(string action) { if (action != null) actions.Add(action); }
        public bool HasAction(string action) => actions.Contains(action);
        public int CountActions() => actions.Count;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
        static readonly Dictionary<string, Intent> sticky = new Dictionary<string, Intent>();

        public abstract void OnReceive(Context context, Intent intent);

        internal static Intent Register(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers)
            {
                if (receiver != null) receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
                foreach (var kv in sticky)
                    if (filter != null && filter.HasAction(kv.Key)) return kv.Value;
            }
            return null;
        }

        internal static void Unregister(BroadcastReceiver receiver)
        {
            // Unregistering a receiver that was never registered does nothing here, where Android
            // throws IllegalArgumentException.
            lock (receivers) receivers.RemoveAll(r => r.Key == receiver);
        }

        /// <summary>Delivers an intent to the registered receivers whose filter has its action.</summary>
        public static void Send(Context context, Intent intent)
        {
            List<BroadcastReceiver> targets;
            // Only the action is matched, with no check of categories, data or permissions, and
            // receivers run at once on the calling thread, where Android delivers broadcasts
            // asynchronously on the main thread.
            lock (receivers) targets = receivers.FindAll(r => r.Value != null && r.Value.HasAction(intent.Action)).ConvertAll(r => r.Key);
            foreach (var r in targets) r.OnReceive(context, intent);
        }

        /// <summary>Keeps an intent that later registrations receive at once (e.g. the battery state), and sends it.</summary>
        public static void SendSticky(Context context, Intent intent)
        {
            // Sticky intents are keyed by action alone here, so two intents with the same action
            // but different data replace each other, unlike Android, which compares data, type and
            // categories as well.
            lock (receivers) sticky[intent.Action] = intent;
            Send(context, intent);
        }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnShowListener
    {
        void OnShow(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content
{
    public abstract class ContentProvider : Java.Lang.Object
    {
        protected ContentProvider() { }
        public Context Context => Android.App.Application.Context;
        /// <summary>
        /// Android declares OnCreate abstract, so every provider must implement it; this stub
        /// supplies a default that returns true.
        /// </summary>
        public virtual bool OnCreate() => true;
    }
}
