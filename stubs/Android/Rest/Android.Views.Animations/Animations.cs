// Stand-in for the Android platform: Android.Views.Animations. A view animation started on a view begins at once, applies its
// final transformation and ends after its duration (times its repeats), all on the UI thread queue.
using System;
using Android.Animation;
using Android.OS;

namespace Android.Views.Animations
{
    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }

    public interface IInterpolator : ITimeInterpolator { }

    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
    {
        public abstract float GetInterpolation(float input);
    }

    public class LinearInterpolator : BaseInterpolator
    {
        public LinearInterpolator() { }
        public override float GetInterpolation(float input) => input;
    }

    public class Transformation : Java.Lang.Object
    {
        public Transformation() { }
        public float Alpha { get; set; } = 1f;
        public Android.Graphics.Matrix Matrix { get; } = new Android.Graphics.Matrix();
        public void Clear() { Alpha = 1f; Matrix.Reset(); }
    }

    public abstract class Animation : Java.Lang.Object
    {
        public const int Restart = 1;
        public const int Reverse = 2;

        IAnimationListener listener;
        object endKey;

        protected Animation() { }

        public virtual long Duration { get; set; }
        public virtual long StartOffset { get; set; }
        public virtual int RepeatCount { get; set; }
        public virtual int RepeatMode { get; set; } = Restart;
        public virtual IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        public void SetAnimationListener(IAnimationListener listener) { this.listener = listener; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { }

        public void Start() => StartNow();

        public void StartNow()
        {
            HasStarted = true; HasEnded = false;
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            if (RepeatCount < 0) { ApplyTransformation(0f, new Transformation()); return; }
            var key = endKey = new object();
            // OnAnimationRepeat is never called and ApplyTransformation runs only once, at the
            // end; Android calls ApplyTransformation every frame and the listener at each repeat.
            Looper.MainLooper.Post(() => { if (endKey == key) Finish(); }, StartOffset + Duration * (RepeatCount + 1), key);
        }

        void Finish()
        {
            endKey = null;
            ApplyTransformation(RepeatMode == Reverse && RepeatCount % 2 == 1 ? 0f : 1f, new Transformation());
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public void Cancel()
        {
            if (!HasStarted || HasEnded) return;
            endKey = null;
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public void Reset() { endKey = null; HasStarted = false; HasEnded = false; }

        public interface IAnimationListener
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class RotateAnimation : Animation
    {
        /// <summary>
        /// There is no ApplyTransformation override, so a view is never rotated in this stub;
        /// Android turns the drawing from FromDegrees to ToDegrees.
        /// </summary>
        public RotateAnimation(float fromDegrees, float toDegrees) { FromDegrees = fromDegrees; ToDegrees = toDegrees; }
        /// <summary>
        /// The pivot is ignored here; Android rotates about it.
        /// </summary>
        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY) : this(fromDegrees, toDegrees) { }
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) : this(fromDegrees, toDegrees) { }
        public float FromDegrees { get; }
        public float ToDegrees { get; }
    }
}

namespace Android.Views
{
    public partial class View
    {
        public Android.Views.Animations.Animation Animation { get; set; }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            // This starts at once, so the start callbacks run before StartAnimation returns;
            // Android starts the animation on the view's next drawn frame.
            animation?.StartNow();
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }
    }
}
