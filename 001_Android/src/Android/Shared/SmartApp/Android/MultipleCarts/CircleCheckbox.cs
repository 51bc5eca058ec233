/*
 * View that paints a filled circle and draws a check-mark polyline over it. Every coordinate is
 * computed from the current Width and Height at draw time.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using System;
using System.Linq;

namespace com.mivalin.android.core
{
    public class CheckMarkView : View
    {
        private bool _isChecked;
        public bool IsChacked { get => _isChecked; set => _isChecked = value; }

        private Color _circleColor;
        public Color CircleColor
        {
            get => _circleColor;
            set
            {
                _circleColor = value;
            }
        }

        public CheckMarkView(Context context) : base(context)
        {
        }

        public CheckMarkView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckMarkView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CheckMarkView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CheckMarkView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // The drawing area is 6 px smaller than the view on each axis. For example, a 100x80
            // view gives w=94, y=74, r=37 and centre (47,37), so the circle touches the top and
            // bottom of that area.
            int w = Width - 6;
            int y = Height - 6;
            int r = Math.Min(w, y) / 2;
            int cx = w / 2;
            int cy = y / 2;

            // A new Paint is created on every draw. It fills the circle, then switches to stroke
            // style so the check mark is drawn as a line only.
            var paint = new Paint();
            paint.Color = Color.Red;
            canvas.DrawCircle(cx, cy, r, paint);
            paint.SetStyle(Paint.Style.Stroke);

            paint.Color = Color.Blue;
            paint.StrokeWidth = 1.5f;

            Path path = createCheckmarkPath(w, y);
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// The points are fractions of the given size, so the mark scales with the view. At 96x96
        /// it runs from (26,52) down to (40,66) and up to (72,34).
        /// </summary>
        private Path createCheckmarkPath(int width, int height)
        {
            Path path = new Path();
            path.MoveTo((float)(.27083 * width), (float)(.54167 * height));   // Left point.
            path.LineTo((float)(.41667 * width), (float)(.6875 * height));   // Bottom point.
            path.LineTo((float)(.75 * width), (float)(.35417 * height));   // Right point.
            return path;
        }
    }
}
