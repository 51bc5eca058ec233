// Stand-in for the Android platform and Support library transitions: a delayed transition takes effect at once (the
// scene's views simply get their new state).
using System;
using System.Collections.Generic;
using Android.Views;

namespace Android.Transitions
{
    public class Transition : Java.Lang.Object
    {
        public long Duration { get; private set; } = -1;
        public IList<View> Targets { get; } = new List<View>();
        public virtual Transition SetDuration(long duration) { Duration = duration; return this; }
        public virtual Transition AddTarget(View target) { Targets.Add(target); return this; }
    }

    public class Scene : Java.Lang.Object
    {
        public Scene(ViewGroup sceneRoot) { SceneRoot = sceneRoot; }
        public ViewGroup SceneRoot { get; }
    }

    public static class TransitionManager
    {
        /// <summary>
        /// Both overloads are empty here, so changes to the scene's views show at once, whereas
        /// Android animates them from old to new state.
        /// </summary>
        public static void BeginDelayedTransition(ViewGroup sceneRoot) { }
        public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) { }
    }
}

namespace Android.Support.Transitions
{
    public class Transition : Java.Lang.Object
    {
        public long Duration { get; private set; } = -1;
        public IList<View> Targets { get; } = new List<View>();
        public virtual Transition SetDuration(long duration) { Duration = duration; return this; }
        public virtual Transition AddTarget(View target) { Targets.Add(target); return this; }
    }

    public abstract class Visibility : Transition
    {
        protected Visibility() { }
    }

    public class Fade : Visibility
    {
        public const int In = 1;
        public const int Out = 2;
        public Fade() { }
        public Fade(int fadingMode) { FadingMode = fadingMode; }
        public int FadingMode { get; } = In | Out;
    }

    public static class TransitionManager
    {
        public static void BeginDelayedTransition(ViewGroup sceneRoot) { }
        public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) { }
    }
}
