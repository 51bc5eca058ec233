/*
 * Draws a filled sine-wave band that scrolls continuously. Construction sets defaults and reads an
 * optional wave colour attribute. Each size change starts an endless animator whose every frame
 * advances the wave phase, rebuilds the path and invalidates the view. Drawing only paints the
 * last path built, and detaching cancels the animator.
 */
using System;

using Android.Animation;
using Android.Annotation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using static Android.Animation.ValueAnimator;

namespace com.mivalin.android.core.sdk
{
    public class WaveAnimationView : View
    {
        private const float AnimationSpeed = 0.03f;
        /// <summary>
        /// Divisor on x inside the sine, so one wave spans about π × 500 ≈ 1571 px.
        /// </summary>
        private const float AnimationAmount = 500f;

        private int amplitude;
        /// <summary>
        /// Accumulated phase added to the sine argument; each animator frame adds AnimationSpeed.
        /// </summary>
        private float speed;
        private Path path;
        private Paint paint;
        private ValueAnimator animator;
        private Color waveColor;

        public WaveAnimationView(Context context) : base(context)
        {
            init(context, null);
        }

        public WaveAnimationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            init(context, attrs);
        }

        public WaveAnimationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            init(context, attrs);
        }

        [TargetApi(Value = 21)]
        public WaveAnimationView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            init(context, attrs);
        }

        private void init(Context context, IAttributeSet attrs)
        {
            amplitude = DpiToPixelConverter.Convert(30f);
            speed = 0f;
            path = new Path();
            paint = new Paint(PaintFlags.AntiAlias);
            animator = null;
            waveColor = Color.ParseColor("#D2E4FF");

            if (attrs != null)
            {
                TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.WaveAnimationView, 0, 0);
                try
                {
                    // Falls back to the default colour; any exception here is swallowed, leaving
                    // the default in place.
                    waveColor = a.GetColor(Resource.Styleable.WaveAnimationView_waveColor, (int)Color.ParseColor("#D2E4FF"));
                }
                catch (Exception)
                {
                }

                a.Recycle();
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // Cancelling the old animator first keeps a single update listener advancing the
            // phase.
            animator?.Cancel();
            animator = createAnimator();
            animator.Start();
        }

        protected override void OnDraw(Canvas canvas)
        {
            // The path stays empty until the first size change starts the animator.
            canvas.DrawPath(path, paint);
        }

        protected override void OnDetachedFromWindow()
        {
            animator?.Cancel();
            base.OnDetachedFromWindow();
        }

        private ValueAnimator createAnimator()
        {
            // The animated value is never read; the animator acts only as a per-frame tick, and
            // RepeatCount -1 makes it repeat indefinitely.
            ValueAnimator animator = ValueAnimator.OfFloat(0, float.MaxValue);
            animator.RepeatCount = -1;
            animator.AddUpdateListener(new AnimatorUpdateListener(_ =>
            {
                speed += AnimationSpeed;
                createPath();
                Invalidate();
            }));

            return animator;
        }

        private void createPath()
        {
            path.Reset();

            paint.Color = waveColor;
            // Starting at the bottom-left and closing along the bottom edge fills the area under
            // the wave.
            path.MoveTo(0, Height);
            path.LineTo(0, amplitude);

            // Samples every 10 px and runs past Width so the wave reaches the right edge.
            for (float i = 0; i < Width + 10; i += 10)
            {
                float x = i;
                // y stays between amplitude and 3 × amplitude, e.g. 30 to 90 px for a 30 px
                // amplitude.
                double y = amplitude * 2 + amplitude * Math.Sin((i + 10) * 2d / AnimationAmount + speed);
                path.LineTo(x, (float)y);
            }

            path.LineTo(Width, Height);
            path.Close();
        }
    }
}
