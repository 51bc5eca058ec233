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

        /// <summary>The open dialogs the user sees: not those of an activity another one was started over.</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (gate) return dialogs.Where(d => !(d.Context is Activity a) || a == Current).ToList(); } }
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

        /// <summary>Starts the app as Android would from its AndroidManifest.xml (by default the one next to the program):
        /// takes the package name and version, creates and starts the &lt;application android:name&gt; class, and launches the
        /// activity whose intent filter has MAIN/LAUNCHER. Class names are matched to the loaded types by full name
        /// (case-insensitively, so Java package names fit C# namespaces), else by a unique class name.</summary>
        public static Activity StartFromManifest(string manifestPath = null)
        {
            manifestPath = manifestPath ?? System.IO.Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            var doc = System.Xml.Linq.XDocument.Load(manifestPath);
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = doc.Root;
            var package = (string)manifest.Attribute("package");
            if (!string.IsNullOrEmpty(package)) PackageName = package;
            if ((string)manifest.Attribute(android + "versionName") is string versionName) Android.Content.PM.PackageManager.VersionName = versionName;
            if (int.TryParse((string)manifest.Attribute(android + "versionCode"), out var versionCode)) Android.Content.PM.PackageManager.VersionCode = versionCode;
            var application = manifest.Element("application");
            var appName = (string)application?.Attribute(android + "name");
            if (appName != null)
                StartApplication(ResolveClass(Qualify(appName, package), typeof(Application)) ?? throw new InvalidOperationException("No Application class " + appName));
            else StartApplication(typeof(Application));
            foreach (var activity in application?.Elements("activity") ?? Enumerable.Empty<System.Xml.Linq.XElement>())
            {
                var launcher = activity.Elements("intent-filter").Any(f =>
                    f.Elements("action").Any(a => (string)a.Attribute(android + "name") == Intent.ActionMain) &&
                    f.Elements("category").Any(c => (string)c.Attribute(android + "name") == Intent.CategoryLauncher));
                if (!launcher) continue;
                var name = (string)activity.Attribute(android + "name");
                var type = ResolveClass(Qualify(name, package), typeof(Activity)) ?? throw new InvalidOperationException("No Activity class " + name);
                return Launch(new Intent(Application.Context, type).SetAction(Intent.ActionMain));
            }
            throw new InvalidOperationException("The manifest names no MAIN/LAUNCHER activity");
        }

        static string Qualify(string name, string package) => name.StartsWith(".") ? package + name : name;

        /// <summary>The loaded class of a manifest/layout class name deriving from baseType: full name (case-insensitive), else unique simple name.</summary>
        public static System.Type ResolveClass(string name, System.Type baseType)
        {
            var candidates = new List<System.Type>();
            foreach (var assembly in Android.Content.Res.AppResources.Assemblies())
            {
                if (assembly.IsDynamic) continue;
                System.Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    if (t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && baseType.IsAssignableFrom(t)) candidates.Add(t);
            }
            var exact = candidates.FirstOrDefault(t => string.Equals(t.FullName?.Replace('+', '.'), name, StringComparison.OrdinalIgnoreCase));
            if (exact != null) return exact;
            var simple = name.Substring(name.LastIndexOf('.') + 1);
            var named = candidates.Where(t => string.Equals(t.Name, simple, StringComparison.OrdinalIgnoreCase)).ToList();
            return named.Count == 1 ? named[0] : null;
        }

        /// <summary>Creates the Application of the given type (if none yet), attaches it and runs its OnCreate.</summary>
        public static Application StartApplication(System.Type applicationType)
        {
            if (Looper.MainLooper.Thread == null) Looper.PrepareMainLooper();
            var app = Application.Current;
            if (app == null || app.GetType() != applicationType)
            {
                app = (Application)Create(applicationType);
                Application.Current = app;
            }
            app.OnCreate();
            return app;
        }

        static object Create(System.Type type)
        {
            var ctor = type.GetConstructor(System.Type.EmptyTypes);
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

            if (previous != null && previous.State == ActivityState.Resumed) { previous.PerformPause(); Application.Notify(c => c.OnActivityPaused(previous)); }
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
                }
            }
            if (activity.IsFinishing) Complete(activity);
            foreach (var a in Activities)
                if (a != activity && (a.IsFinishing || a.State == ActivityState.Paused) && a != Current)
                    Retire(a);
            LayoutAll();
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
                // its dialogs' windows go with it, as Android removes a destroyed activity's (leaked) windows: not dismissed,
                // so their dismiss callbacks don't run
                foreach (var d in dialogs.ToList()) if (d.Context == a) { Remove(d); d.Window.DecorView.DispatchDetachedFromWindow(); }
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
            // finished inside OnCreate/OnStart/OnResume: Launch completes it
            if (activity.State == ActivityState.Created || activity.State == ActivityState.Initialized) return;
            Complete(activity);
            LayoutAll();
            CurrentChanged?.Invoke(Current);
        }

        /// <summary>Takes a finishing activity off the stack: pauses it, hands its result to the caller, resumes the activity
        /// below (when the finishing one was on top), then stops and destroys it.</summary>
        static void Complete(Activity activity)
        {
            var wasTop = Activities.LastOrDefault() == activity;
            if (activity.State == ActivityState.Resumed) { activity.PerformPause(); Application.Notify(c => c.OnActivityPaused(activity)); }
            lock (gate) stack.Remove(activity);
            var next = Current;
            if (activity.ResultTo != null && activity.RequestCode >= 0 && !activity.ResultTo.IsDestroyed)
                activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (wasTop && next != null && !next.IsFinishing && next.State != ActivityState.Resumed)
            {
                if (next.State == ActivityState.Stopped) { next.PerformStart(true); Application.Notify(c => c.OnActivityStarted(next)); }
                next.PerformResume();
                Application.Notify(c => c.OnActivityResumed(next));
            }
            Retire(activity);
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

        /// <summary>Pumps the UI thread until it has been quiet (nothing ran, nothing due) for <paramref name="quiet"/>, or at most
        /// <paramref name="max"/>: lets await continuations and posts of background work (e.g. HTTP calls) come back.</summary>
        public static void PumpUntilQuiet(TimeSpan quiet, TimeSpan max)
        {
            Looper.MainLooper.RunUntilQuiet(quiet, max);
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

        // ---- input, as the user gives it ----

        /// <summary>The roots the user sees, bottom to top: the current activity's window, overlays, open dialogs, popups.</summary>
        public static IReadOnlyList<View> Roots
        {
            get
            {
                var roots = new List<View>();
                var current = Current;
                if (current != null) roots.Add(current.Window.DecorView);
                roots.AddRange(Android.Views.WindowManager.Instance.Views);
                foreach (var d in Dialogs) roots.Add(d.Window.DecorView);
                foreach (var p in Popups) if (p.ContentView != null) roots.Add(p.ContentView);
                return roots;
            }
        }

        /// <summary>The shown views with the given id name (Resource.Id name), in tree order over <see cref="Roots"/>.</summary>
        public static IList<View> FindViews(string idName)
        {
            var found = new List<View>();
            void Walk(View v)
            {
                if (v.Visibility != ViewStates.Visible) return;
                if (v.Id != 0 && v.IdName == idName) found.Add(v);
                if (v is ViewGroup g) foreach (var c in g.Children.ToList()) Walk(c);
            }
            foreach (var r in Roots) Walk(r);
            return found;
        }

        static MotionEvent Event(View v, MotionEventActions action, float dx = 0, float dy = 0)
        {
            var loc = new int[2];
            v.GetLocationInWindow(loc);
            var e = MotionEvent.Obtain(action, loc[0] + v.Width / 2f + dx, loc[1] + v.Height / 2f + dy);
            return e;
        }

        /// <summary>Finds the view that takes a touch going down on <paramref name="view"/>: the view itself, else its parents
        /// (as Android hands an unconsumed touch up the tree). A row of a list hands the touch to its list.</summary>
        static View DispatchDown(View view, MotionEvent down, out AdapterRow row)
        {
            row = null;
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (v.DispatchTouchEvent(down)) return v;
                if (v.Parent is Android.Widget.AdapterView list) { row = new AdapterRow(list, v); return null; }
            }
            return null;
        }

        sealed class AdapterRow
        {
            public AdapterRow(Android.Widget.AdapterView list, View view) { List = list; View = view; Position = list.IndexOfChild(view); }
            public Android.Widget.AdapterView List { get; }
            public View View { get; }
            public int Position { get; }
        }

        /// <summary>A tap: touch down and up on the view, with the touch listeners, click listeners and list item clicks
        /// Android would run. False when nothing took it.</summary>
        public static bool Tap(View view)
        {
            if (view == null || !view.IsShown) return false;
            var target = DispatchDown(view, Event(view, MotionEventActions.Down), out var row);
            if (target != null) { target.DispatchTouchEvent(Event(view, MotionEventActions.Up)); return true; }
            if (row != null) return row.List.PerformItemClick(row.View, row.Position, row.List.GetItemIdAtPosition(row.Position));
            return false;
        }

        /// <summary>A long press: the long click listeners of the view (or its parents, or the list of its row).</summary>
        public static bool LongTap(View view)
        {
            if (view == null || !view.IsShown) return false;
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (v.Enabled && v.LongClickable && v.PerformLongClick()) return true;
                if (v.Parent is Android.Widget.AdapterView list)
                {
                    var position = list.IndexOfChild(v);
                    return list.PerformItemLongClick(v, position, list.GetItemIdAtPosition(position));
                }
            }
            return false;
        }

        /// <summary>A drag across the view by (dx, dy) pixels: down, moves, up (e.g. a swipe left is dx &lt; 0).</summary>
        public static bool Swipe(View view, float dx, float dy)
        {
            if (view == null || !view.IsShown) return false;
            var target = DispatchDown(view, Event(view, MotionEventActions.Down), out _);
            if (target == null) return false;
            for (int i = 1; i <= 4; i++) target.DispatchTouchEvent(Event(view, MotionEventActions.Move, dx * i / 4, dy * i / 4));
            target.DispatchTouchEvent(Event(view, MotionEventActions.Up, dx, dy));
            return true;
        }

        /// <summary>A tap at a point of the view (x, y in the view's own pixels, e.g. on what the app drew there): a touch down
        /// and up, both to the view, as it gets a touch on its own area (the raw point is on the screen).</summary>
        public static void TapAt(View view, float x, float y)
        {
            var loc = new int[2];
            view.GetLocationInWindow(loc);
            foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
            {
                var e = MotionEvent.Obtain(action, loc[0] + x, loc[1] + y);
                e.SetLocation(x, y);
                view.DispatchTouchEvent(e);
            }
        }

        /// <summary>Sends one touch event to a view (and up its parents until one takes it).</summary>
        public static bool Touch(View view, MotionEventActions action, float dx = 0, float dy = 0)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.DispatchTouchEvent(Event(view, action, dx, dy))) return true;
            return false;
        }

        /// <summary>Typing into a text field: focus, then the text appended as the keyboard would.</summary>
        public static void Type(Android.Widget.EditText field, string text) => field.Type(text);

        /// <summary>The IME action key (Done, Next, …) on a text field.</summary>
        public static void PressImeAction(Android.Widget.TextView field, Android.Views.InputMethods.ImeAction action) => field.OnEditorAction(action);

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
