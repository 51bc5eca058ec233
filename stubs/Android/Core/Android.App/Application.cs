// Stand-in for the Android platform: Android.App.Application, the process-wide context.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Application current;
        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        /// <summary>
        /// The wrapped base context is null here; on Android the framework attaches the
        /// application's base context before OnCreate.
        /// </summary>
        public Application() : base(null) { if (current == null) current = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { if (current == null) current = this; }

        /// <summary>The running Application (the first one created, or the one the host made current).</summary>
        public static Application Current
        {
            get => current;
            set => current = value;
        }

        /// <summary>The application context; a plain Application when the host started none.</summary>
        public static Context Context => current ?? (current = new Application());

        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level) { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { if (callback != null) callbacks.Add(callback); }
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { callbacks.Remove(callback); }

        internal static void Notify(Action<IActivityLifecycleCallbacks> call)
        {
            if (current == null) return;
            foreach (var c in current.callbacks.ToArray()) call(c);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }
}
