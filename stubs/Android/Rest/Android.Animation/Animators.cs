// Stand-in for the Android platform: Android.Animation. Animators run on the UI thread queue: started, then after their
// duration they jump to the end value (update listeners hear it) and end; an endlessly repeating one stays running until cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.OS;
using Android.Views;

namespace Android.Animation
{
    public interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }

    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();
        object endKey;

        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        /// <summary>
        /// Stored but never read, since values jump straight to the end; Android applies it to the
        /// fraction of each frame.
        /// </summary>
        public virtual ITimeInterpolator Interpolator { get; set; }
        public bool IsRunning { get; private set; }
        public bool IsStarted => IsRunning;

        public void AddListener(IAnimatorListener listener) { if (listener != null) listeners.Add(listener); }
        public void RemoveListener(IAnimatorListener listener) => listeners.Remove(listener);
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public void SetInterpolator(ITimeInterpolator value) { Interpolator = value; }

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;

        public virtual void Start()
        {
            if (IsRunning) return;
            IsRunning = true;
            foreach (var l in listeners.ToList()) l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            OnStarted();
            // Repeats only lengthen this wait, and OnAnimationRepeat is never called; Android
            // calls it at each repeat.
            long total = TotalDuration;
            if (total < 0) return;
            var key = endKey = new object();
            Looper.MainLooper.Post(() => { if (endKey == key) End(); }, StartDelay + total, key);
        }

        // Milliseconds to the end, or -1 when it repeats endlessly.
        protected virtual long TotalDuration => Duration;
        protected virtual void OnStarted() { }
        protected virtual void OnFinished() { }

        public virtual void End()
        {
            if (!IsRunning) Start();
            if (!IsRunning) return;
            endKey = null;
            IsRunning = false;
            OnFinished();
            foreach (var l in listeners.ToList()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            if (!IsRunning) return;
            endKey = null;
            IsRunning = false;
            foreach (var l in listeners.ToList()) l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToList()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public interface IAnimatorListener
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public class ValueAnimator : Animator
    {
        public const int Infinite = -1;
        public const int Restart = 1;
        public const int Reverse = 2;

        readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();
        float[] floatValues = { 0f, 1f };
        int[] intValues;

        public ValueAnimator() { }

        public int RepeatCount { get; set; }
        public int RepeatMode { get; set; } = Restart;
        public float AnimatedFraction { get; private set; }
        public Java.Lang.Object AnimatedValue { get; private set; }

        public static ValueAnimator OfFloat(params float[] values) { var a = new ValueAnimator(); a.SetFloatValues(values); return a; }
        public static ValueAnimator OfInt(params int[] values) { var a = new ValueAnimator(); a.SetIntValues(values); return a; }

        public virtual void SetFloatValues(params float[] values) { floatValues = values; intValues = null; }
        public virtual void SetIntValues(params int[] values) { intValues = values; floatValues = null; }

        public void AddUpdateListener(IAnimatorUpdateListener listener) { if (listener != null) updateListeners.Add(listener); }
        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }

        protected override long TotalDuration => RepeatCount < 0 ? -1 : Duration * (RepeatCount + 1);

        protected override void OnStarted() => SetFraction(0f);
        protected override void OnFinished() => SetFraction(RepeatMode == Reverse && RepeatCount % 2 == 1 ? 0f : 1f);

        protected virtual void SetFraction(float fraction)
        {
            AnimatedFraction = fraction;
            if (floatValues != null && floatValues.Length > 0)
                AnimatedValue = new Number(Lerp(floatValues, fraction));
            else if (intValues != null && intValues.Length > 0)
                AnimatedValue = new Number((float)Math.Round(Lerp(intValues.Select(i => (float)i).ToArray(), fraction)));
            ApplyValue();
            foreach (var l in updateListeners.ToList()) l.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        internal virtual void ApplyValue() { }

        static float Lerp(float[] values, float fraction)
        {
            if (values.Length == 1) return values[0];
            float pos = fraction * (values.Length - 1);
            int i = Math.Min((int)pos, values.Length - 2);
            return values[i] + (values[i + 1] - values[i]) * (pos - i);
        }

        // The boxed animated value (a java.lang.Float or Integer on Android).
        internal sealed class Number : Java.Lang.Object
        {
            public Number(float value) { Value = value; }
            public float Value { get; }
            public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public interface IAnimatorUpdateListener
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }

    // Sets the named property (e.g. "translationX") of its target to the animated value.
    public sealed class ObjectAnimator : ValueAnimator
    {
        public Java.Lang.Object Target { get; set; }
        public string PropertyName { get; set; }

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            var a = new ObjectAnimator { Target = target, PropertyName = propertyName };
            a.SetFloatValues(values.Length == 1 ? new[] { CurrentValue(target, propertyName), values[0] } : values);
            return a;
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            var a = new ObjectAnimator { Target = target, PropertyName = propertyName };
            a.SetIntValues(values.Length == 1 ? new[] { (int)CurrentValue(target, propertyName), values[0] } : values);
            return a;
        }

        static PropertyInfo Property(object target, string name) =>
            string.IsNullOrEmpty(name) || target == null ? null : target.GetType().GetProperty(char.ToUpperInvariant(name[0]) + name.Substring(1));

        static float CurrentValue(object target, string name) => Property(target, name)?.GetValue(target) is object v ? Convert.ToSingle(v) : 0f;

        internal override void ApplyValue()
        {
            var p = Property(Target, PropertyName);
            // A missing or read-only property is skipped silently; Android logs an error when it
            // finds no setter.
            if (p == null || !p.CanWrite || AnimatedValue == null) return;
            float v = ((Number)AnimatedValue).Value;
            p.SetValue(Target, Convert.ChangeType(v, p.PropertyType));
        }
    }

    public enum LayoutTransitionType { ChangeAppearing = 0, ChangeDisappearing = 1, Appearing = 2, Disappearing = 3, Changing = 4 }

    public class LayoutTransition : Java.Lang.Object
    {
        readonly HashSet<LayoutTransitionType> enabled = new HashSet<LayoutTransitionType>
        { LayoutTransitionType.ChangeAppearing, LayoutTransitionType.ChangeDisappearing, LayoutTransitionType.Appearing, LayoutTransitionType.Disappearing };

        public LayoutTransition() { }
        public void EnableTransitionType(LayoutTransitionType transitionType) => enabled.Add(transitionType);
        public void DisableTransitionType(LayoutTransitionType transitionType) => enabled.Remove(transitionType);
        /// <summary>
        /// Ignored here; Android sets the duration of every transition's animator.
        /// </summary>
        public void SetDuration(long duration) { }
    }
}

namespace Android.Views
{
    public partial class ViewPropertyAnimator
    {
        Android.Animation.Animator.IAnimatorListener listener;
        StandIn stand;

        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener listener) { this.listener = listener; return this; }
        /// <summary>
        /// The interpolator is ignored; Android uses it for the view's animation.
        /// </summary>
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;

        // The Animator the listener is told about.
        sealed class StandIn : Android.Animation.Animator { }

        /// <summary>
        /// The listener gets this fresh Animator, which only copies duration and delay and is never
        /// started, so its IsRunning stays false; Android passes the animator that runs the
        /// animation.
        /// </summary>
        partial void NotifyStart() { stand = new StandIn { Duration = Duration, StartDelay = StartDelay }; listener?.OnAnimationStart(stand); }
        partial void NotifyEnd() => listener?.OnAnimationEnd(stand);
    }
}
