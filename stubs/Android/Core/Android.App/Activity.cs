// Stand-in for the Android platform: Android.App.Activity with its lifecycle, driven by ActivityHost.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public enum ActivityState { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

    public partial class Activity : ContextThemeWrapper
    {
        Window window;
        FragmentManager fragmentManager;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public ActivityState State { get; internal set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => State == ActivityState.Destroyed;
        /// <summary>
        /// This ignores dialogs and popups. On Android the activity window loses focus while a
        /// dialog is shown; here it keeps focus whenever it is resumed and on top.
        /// </summary>
        public bool HasWindowFocus() => State == ActivityState.Resumed && ActivityHost.Current == this;
        public Application Application => Application.Current;
        public Window Window => window ?? (window = new Window(this));
        public IWindowManager WindowManager => Android.Views.WindowManager.Instance;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public View CurrentFocus => Window.CurrentFocus;
        public FragmentManager FragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);
        public string Title { get; set; }
        public void SetTitle(int titleId) { Title = GetString(titleId); }
        public ScreenOrientation RequestedOrientation { get; set; }

        internal Activity ResultTo { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnUserInteraction() { }
        public virtual void OnLowMemory() { }

        /// <summary>Back key: finishes the activity unless overridden.</summary>
        public virtual void OnBackPressed() => Finish();

        internal void PerformCreate(Bundle state)
        {
            State = ActivityState.Created;
            OnCreate(state);
            // Restore runs here, before OnPostCreate and before OnStart. Android calls
            // onRestoreInstanceState after onStart.
            if (state != null) OnRestoreInstanceState(state);
            OnPostCreate(state);
        }

        internal void PerformStart(bool restart)
        {
            if (restart) OnRestart();
            State = ActivityState.Started;
            OnStart();
        }

        internal void PerformResume()
        {
            State = ActivityState.Resumed;
            OnResume();
            OnPostResume();
            Window.DecorView.DispatchAttachedToWindow();
            OnWindowFocusChanged(true);
        }

        internal void PerformPause()
        {
            State = ActivityState.Paused;
            OnPause();
            OnWindowFocusChanged(false);
        }

        internal Bundle PerformStop()
        {
            Bundle saved = null;
            if (!IsFinishing) { saved = new Bundle(); OnSaveInstanceState(saved); }
            State = ActivityState.Stopped;
            OnStop();
            return saved;
        }

        internal void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            OnDestroy();
            Window.DecorView.DispatchDetachedFromWindow();
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void PerformNewIntent(Intent intent) { Intent = intent; OnNewIntent(intent); }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            Window.SetContentView(view);
        }

        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params) => Window.AddContentView(view, @params);

        public virtual View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public virtual void Finish() => ActivityHost.Finish(this);

        public void FinishAffinity()
        {
            foreach (var a in ActivityHost.Activities)
                if (a != this) a.Finish();
            Finish();
        }

        public void FinishAndRemoveTask() => FinishAffinity();
        /// <summary>
        /// Does nothing and reports success, whereas Android moves the task behind others.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) => true;

        public void SetResult([GeneratedEnum] Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.StartActivity(this, intent, requestCode);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        /// <summary>Runs the action now when on the UI thread, else queues it there.</summary>
        public void RunOnUiThread(Action action)
        {
            var looper = Looper.MainLooper;
            // Before any UI thread exists, the action runs at once on the calling thread.
            // Android's main looper always has a thread, so it never does this.
            if (looper.Thread == null || looper.IsCurrentThread) action();
            else looper.Post(action, 0);
        }

        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        /// <summary>Permissions are granted at once.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // A zero Permission is Granted, so every result reports granted. No prompt is shown to
            // the user as it would be on Android.
            var results = new Permission[permissions?.Length ?? 0];
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, results), 0);
        }


        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            // This stub calls OnUserInteraction for every event, while Android calls it only for
            // touch-down.
            OnUserInteraction();
            return Window.DecorView.DispatchTouchEvent(ev);
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            var focus = CurrentFocus;
            if (focus != null && focus.DispatchKeyEvent(e)) return true;
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back) { OnBackPressed(); return true; }
            return false;
        }

        public override string ToString() => GetType().Name;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Permission { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
    }

    public abstract class Service : ContextWrapper
    {
        protected Service() : base(null) { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual IBinder OnBind(Intent intent) => null;
        /// <summary>
        /// The body is empty, so the service keeps running, where Android would stop and destroy
        /// it.
        /// </summary>
        public void StopSelf() { }
    }
}
