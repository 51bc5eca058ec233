/*
 * Zooms the view by pinch. The distance between the first two pointers is compared with the
 * distance at the start of the gesture, and the scale is clamped and applied to ScaleX and ScaleY.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace com.mivalin.android.core.Views.Image
{
    /// <summary>
    /// SmartImageView that the user zooms with two fingers (1x to MaxScale).
    /// </summary>
    public class ScaleImageView : SmartImageView
    {
        const float MaxScale = 4f;

        float scale = 1f;
        float startScale;
        float startSpan;

        public ScaleImageView(Context context, IAttributeSet attrs)
                : base(context, attrs)
        {
        }

        public ScaleImageView(Context context, IAttributeSet attrs, int defStyle)
                : base(context, attrs, defStyle)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // With fewer than two fingers, startSpan is cleared so the next pinch starts from the
            // current scale; every touch event is consumed.
            if (e.PointerCount < 2)
            {
                startSpan = 0;
                return true;
            }

            float span = (float)Math.Sqrt(Math.Pow(e.GetX(0) - e.GetX(1), 2) + Math.Pow(e.GetY(0) - e.GetY(1), 2));
            // A fresh start (startSpan 0 or a second finger going down) records the span and scale
            // to measure from. This also keeps startSpan non-zero before the division below.
            if (startSpan == 0 || e.ActionMasked == MotionEventActions.PointerDown)
            {
                startSpan = span;
                startScale = scale;
            }
            else if (e.ActionMasked == MotionEventActions.Move && span > 0)
            {
                // Example: startScale 1.5, startSpan 200 and span 400 give 3.0; span 800 would
                // give 6, clamped to 4, and span 50 would give 0.375, clamped to 1.
                scale = Math.Max(1f, Math.Min(MaxScale, startScale * span / startSpan));
                ScaleX = scale;
                ScaleY = scale;
            }
            return true;
        }
    }
}
