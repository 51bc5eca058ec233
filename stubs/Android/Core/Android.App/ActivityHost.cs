// Stand-in for the Android platform: what Android's ActivityThread/ActivityManager do for the app, as one static
// class the host program drives: the activity stack and lifecycle, the UI loop, open dialogs, popups and toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static class ActivityHost
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<Android.Widget.PopupWindow> popups = new List<Android.Widget.PopupWindow>();
        static readonly List<Android.Widget.Toast> toasts = new List<Android.Widget.Toast>();
        static readonly List<Intent> externalIntents = new List<Intent>();
        static readonly object gate = new object();

        /// <summary>The app's package name (from the manifest); $ANDROID_PACKAGE_NAME or "com.mivalin.android" by default.</summary>
        public static string PackageName { get; set; } = System.Environment.GetEnvironmentVariable("ANDROID_PACKAGE_NAME") ?? "com.mivalin.android";

        internal static readonly IBinder WindowToken = new Binder();

        /// <summary>THE hook: every StartActivity/StartActivityForResult of the app comes here (source context, intent,
        /// request code or -1). When unset, <see cref="Launch"/> runs it on the UI thread.</summary>
        public static Action<Context, Intent, int> StartActivityHandler { get; set; }

        /// <summary>Raised after the activity stack changed (an activity was resumed or finished).</summary>
        public static event Action<Activity> CurrentChanged;

        public static IReadOnlyList<Activity> Activities { get { lock (gate) return stack.ToList(); } }
        public static Activity Current { get { lock (gate) return stack.LastOrDefault(a => !a.IsFinishing) ?? stack.LastOrDefault(); } }

        /// <summary>Intents no activity of the app answers (browser, share, settings…), in the order they were started.</summary>
        public static IReadOnlyList<Intent> ExternalIntents { get { lock (gate) return externalIntents.ToList(); } }

        public static IReadOnlyList<Dialog> Dialogs { get { lock (gate) return dialogs.ToList(); } }
        public static IReadOnlyList<Android.Widget.PopupWindow> Popups { get { lock (gate) return popups.ToList(); } }

        /// <summary>Toasts shown so far (newest last); <see cref="Android.Widget.Toast.IsShowing"/> tells whether one is still on screen.</summary>
        public static IReadOnlyList<Android.Widget.Toast> Toasts { get { lock (gate) return toasts.ToList(); } }
        public static void ClearToasts() { lock (gate) toasts.Clear(); }

        internal static void StartActivity(Context source, Intent intent, int requestCode)
        {
            var handler = StartActivityHandler;
            if (handler != null) handler(source, intent, requestCode);
            else OnUiThread(() => Launch(intent, source, requestCode));
        }

        static void OnUiThread(Action action)
        {
            var looper = Looper.MainLooper;
            if (looper.Thread == null) action();
            else looper.Post(action, 0);
        }

        /// <summary>Creates the Application of the given type (if none yet), attaches it and runs its OnCreate.</summary>
        public static Application StartApplication(Type applicationType)
        {
            var app = Application.Current;
            if (app == null || app.GetType() != applicationType)
            {
                app = (Application)Create(applicationType);
                Application.Current = app;
            }
            app.OnCreate();
            return app;
        }

        static object Create(Type type)
        {
            var ctor = type.GetConstructor(Type.EmptyTypes);
            if (ctor != null) return ctor.Invoke(null);
            ctor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
            if (ctor != null) return ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer });
            return Activator.CreateInstance(type, true);
        }

        /// <summary>Runs an intent now, on the calling (UI) thread: an explicit intent creates its Activity and takes it through
        /// OnCreate, OnStart, OnResume (pausing and stopping the one before); an implicit one is kept in ExternalIntents.</summary>
        public static Activity Launch(Intent intent, Context source = null, int requestCode = -1)
        {
            if (intent?.ComponentType == null || !typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                lock (gate) externalIntents.Add(intent);
                return null;
            }
            var previous = Current;
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                foreach (var a in Activities) a.IsFinishing = true;
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var existing = Activities.LastOrDefault(a => a.GetType() == intent.ComponentType);
                if (existing != null)
                    foreach (var a in Activities.SkipWhile(a => a != existing).Skip(1)) a.IsFinishing = true;
            }
            if ((intent.Flags & ActivityFlags.SingleTop) != 0 && previous != null && previous.GetType() == intent.ComponentType && !previous.IsFinishing)
            {
                previous.PerformNewIntent(intent);
                return previous;
            }

            var activity = (Activity)Create(intent.ComponentType);
            activity.Attach(Application.Context);
            activity.Intent = intent;
            if (requestCode >= 0) { activity.ResultTo = source as Activity; activity.RequestCode = requestCode; }

            if (previous != null && previous.State == ActivityState.Resumed) previous.PerformPause();
            lock (gate) stack.Add(activity);
            activity.PerformCreate(null);
            Application.Notify(c => c.OnActivityCreated(activity, null));
            if (!activity.IsFinishing)
            {
                activity.PerformStart(false);
                Application.Notify(c => c.OnActivityStarted(activity));
                if (!activity.IsFinishing)
                {
                    activity.PerformResume();
                    Application.Notify(c => c.OnActivityResumed(activity));
                    LayoutAll();
                }
            }
            foreach (var a in Activities)
                if (a != activity && (a.IsFinishing || a.State == ActivityState.Paused))
                    Retire(a);
            if (activity.IsFinishing) Retire(activity);
            CurrentChanged?.Invoke(Current);
            return activity;
        }

        /// <summary>Stops an activity that is covered (or destroys it when it is finishing).</summary>
        static void Retire(Activity a)
        {
            if (a.State == ActivityState.Resumed) { a.PerformPause(); Application.Notify(c => c.OnActivityPaused(a)); }
            if (a.State == ActivityState.Paused || a.State == ActivityState.Started)
            {
                a.PerformStop();
                Application.Notify(c => c.OnActivityStopped(a));
            }
            if (a.IsFinishing && a.State != ActivityState.Destroyed)
            {
                a.PerformDestroy();
                Application.Notify(c => c.OnActivityDestroyed(a));
                lock (gate) stack.Remove(a);
                foreach (var d in Dialogs) if (d.Context == a) d.Dismiss();
            }
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            OnUiThread(() => CompleteFinish(activity));
        }

        static void CompleteFinish(Activity activity)
        {
            if (activity.State == ActivityState.Destroyed) return;
            var wasTop = Activities.LastOrDefault() == activity;
            if (activity.State == ActivityState.Resumed) { activity.PerformPause(); Application.Notify(c => c.OnActivityPaused(activity)); }
            if (activity.State == ActivityState.Initialized || activity.State == ActivityState.Created)
            {
                // finished inside OnCreate: Launch retires it
                return;
            }
            lock (gate) stack.Remove(activity);
            var next = Current;
            if (activity.ResultTo != null && activity.RequestCode >= 0 && !activity.ResultTo.IsDestroyed)
                activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (wasTop && next != null && !next.IsFinishing && next.State != ActivityState.Resumed)
            {
                if (next.State == ActivityState.Stopped) next.PerformStart(true);
                next.PerformResume();
                Application.Notify(c => c.OnActivityResumed(next));
            }
            lock (gate) stack.Add(activity);
            Retire(activity);
            LayoutAll();
            CurrentChanged?.Invoke(Current);
        }

        /// <summary>The back key: cancels the top dialog or popup, else goes to the current activity's OnBackPressed.</summary>
        public static void PressBack()
        {
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null) { dialog.OnBackPressed(); return; }
            var popup = Popups.LastOrDefault();
            if (popup != null) { popup.Dismiss(); return; }
            Current?.OnBackPressed();
        }

        internal static void Add(Dialog d) { lock (gate) if (!dialogs.Contains(d)) dialogs.Add(d); }
        internal static void Remove(Dialog d) { lock (gate) dialogs.Remove(d); }
        internal static void Add(Android.Widget.PopupWindow p) { lock (gate) if (!popups.Contains(p)) popups.Add(p); }
        internal static void Remove(Android.Widget.PopupWindow p) { lock (gate) popups.Remove(p); }
        internal static void Add(Android.Widget.Toast t) { lock (gate) toasts.Add(t); }

        /// <summary>Runs the UI thread's queue on the calling thread (which becomes the UI thread) until nothing is due, then
        /// lays out the screen. Returns the number of actions run.</summary>
        public static int PumpUntilIdle()
        {
            var n = Looper.MainLooper.RunUntilIdle();
            LayoutAll();
            return n;
        }

        /// <summary>Pumps the UI thread for the given time (running delayed actions and posts from other threads as they come).</summary>
        public static void Pump(TimeSpan duration)
        {
            Looper.MainLooper.Run(duration, false);
            LayoutAll();
        }

        /// <summary>Runs the UI loop on the calling thread until <see cref="Quit"/>.</summary>
        public static void RunLoop() => Looper.MainLooper.Run(Timeout.InfiniteTimeSpan, false);

        public static void Quit() => Looper.MainLooper.Quit();

        /// <summary>Runs an action on the UI thread (queued) and waits for it.</summary>
        public static void Invoke(Action action)
        {
            var looper = Looper.MainLooper;
            if (looper.Thread == null || looper.IsCurrentThread) action();
            else new LooperSynchronizationContext(looper).Send(_ => action(), null);
        }

        /// <summary>A layout pass over the current activity, open dialogs and popups at the screen size.</summary>
        public static void LayoutAll()
        {
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            var current = Current;
            if (current != null) LayoutTree(current.Window.DecorView, metrics.WidthPixels, metrics.HeightPixels);
            foreach (var d in Dialogs) LayoutTree(d.Window.DecorView, metrics.WidthPixels, metrics.HeightPixels);
            foreach (var p in Popups) if (p.ContentView != null) LayoutTree(p.ContentView, metrics.WidthPixels, metrics.HeightPixels);
        }

        static void LayoutTree(View root, int width, int height)
        {
            root.Measure(View.MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            root.Layout(0, 0, root.MeasuredWidth, root.MeasuredHeight);
            root.ViewTreeObserver.DispatchOnGlobalLayout();
        }
    }
}
