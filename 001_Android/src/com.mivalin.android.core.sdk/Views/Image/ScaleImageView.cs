using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace com.mivalin.android.core.Views.Image
{
    /// <summary>
    /// SmartImageView that the user can zoom with two fingers (1x to MaxScale).
    /// </summary>
    public class ScaleImageView : SmartImageView
    {
        const float MaxScale = 4f;

        ScaleGestureDetector scaleDetector;
        Matrix scaleMatrix = new Matrix();
        float scale = 1f;

        public ScaleImageView(Context context, IAttributeSet attrs)
                : base(context, attrs)
        {
            Initialize(context);
        }

        public ScaleImageView(Context context, IAttributeSet attrs, int defStyle)
                : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        void Initialize(Context context)
        {
            SetScaleType(ScaleType.Matrix);
            scaleDetector = new ScaleGestureDetector(context, new ScaleListener(this));
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            scaleDetector.OnTouchEvent(e);
            return true;
        }

        void ScaleBy(float factor, float focusX, float focusY)
        {
            float newScale = System.Math.Max(1f, System.Math.Min(MaxScale, scale * factor));
            factor = newScale / scale;
            scale = newScale;
            scaleMatrix.PostScale(factor, factor, focusX, focusY);
            ImageMatrix = scaleMatrix;
        }

        class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            readonly ScaleImageView view;

            public ScaleListener(ScaleImageView view)
            {
                this.view = view;
            }

            public override bool OnScale(ScaleGestureDetector detector)
            {
                view.ScaleBy(detector.ScaleFactor, detector.FocusX, detector.FocusY);
                return true;
            }
        }
    }
}
