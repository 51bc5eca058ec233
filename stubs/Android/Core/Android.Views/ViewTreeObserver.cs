// Stand-in for the Android platform: view tree observer and property animator (animations end at once).
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Views
{
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> globalLayout = new List<IOnGlobalLayoutListener>();
        readonly List<IOnPreDrawListener> preDraw = new List<IOnPreDrawListener>();

        /// <summary>
        /// Always true here; in Android an observer is no longer alive once it has been replaced.
        /// </summary>
        public bool IsAlive => true;
        public event EventHandler GlobalLayout;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { if (listener != null) globalLayout.Add(listener); }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { globalLayout.Remove(listener); }
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) { globalLayout.Remove(listener); }
        public void AddOnPreDrawListener(IOnPreDrawListener listener) { if (listener != null) preDraw.Add(listener); }
        public void RemoveOnPreDrawListener(IOnPreDrawListener listener) { preDraw.Remove(listener); }

        /// <summary>Called after a layout pass of the tree.</summary>
        public void DispatchOnGlobalLayout()
        {
            foreach (var l in globalLayout.ToArray()) l.OnGlobalLayout();
            GlobalLayout?.Invoke(this, EventArgs.Empty);
            // Pre-draw listeners also run here and their results are ignored, unlike Android,
            // which calls them in a separate pre-draw dispatch.
            foreach (var l in preDraw.ToArray()) l.OnPreDraw();
        }

        public interface IOnGlobalLayoutListener { void OnGlobalLayout(); }
        public interface IOnPreDrawListener { bool OnPreDraw(); }
    }

    /// <summary>Property animations: the target values are applied when the animation runs, which is at once.</summary>
    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> steps = new List<Action>();
        Action endAction, startAction;
        bool started;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
            // Start is posted with no delay, ignoring StartDelay; Android waits out the delay and
            // then animates over Duration.
            Looper.MainLooper.Post(Start, 0);
        }

        public long Duration { get; private set; } = 300;
        public long StartDelay { get; private set; }

        public ViewPropertyAnimator SetDuration(long duration) { Duration = duration; return this; }
        public ViewPropertyAnimator SetStartDelay(long delay) { StartDelay = delay; return this; }
        ViewPropertyAnimator Step(Action a) { steps.Add(a); return this; }
        public ViewPropertyAnimator Alpha(float value) => Step(() => view.Alpha = value);
        public ViewPropertyAnimator AlphaBy(float value) => Step(() => view.Alpha += value);
        public ViewPropertyAnimator TranslationX(float value) => Step(() => view.TranslationX = value);
        public ViewPropertyAnimator TranslationXBy(float value) => Step(() => view.TranslationX += value);
        public ViewPropertyAnimator TranslationY(float value) => Step(() => view.TranslationY = value);
        public ViewPropertyAnimator TranslationYBy(float value) => Step(() => view.TranslationY += value);
        public ViewPropertyAnimator X(float value) => Step(() => view.SetX(value));
        public ViewPropertyAnimator Y(float value) => Step(() => view.SetY(value));
        public ViewPropertyAnimator ScaleX(float value) => Step(() => view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Step(() => view.ScaleY = value);
        public ViewPropertyAnimator Rotation(float value) => Step(() => view.Rotation = value);
        public ViewPropertyAnimator WithEndAction(Action action) { endAction = action; return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable action) { endAction = action.Run; return this; }
        public ViewPropertyAnimator WithStartAction(Action action) { startAction = action; return this; }

        partial void NotifyStart();
        partial void NotifyEnd();

        public void Start()
        {
            if (started) return;
            started = true;
            startAction?.Invoke();
            NotifyStart();
            foreach (var s in steps) s();
            NotifyEnd();
            endAction?.Invoke();
        }

        public void Cancel() { started = true; }
    }
}
