/*
 * Draws a scanning line that sweeps up and down inside a bordered view and redraws itself
 * continuously. OnSizeChanged fixes the sweep range and the line ends from the new size. OnDraw
 * moves the line by a fixed step whenever enough time has passed since the last move, then
 * schedules the next draw. The border can be switched between a normal and an offline stroke, and
 * Show and Hide post visibility changes to the view's message queue.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Shared;

namespace com.mivalin.android.core.sdk
{
	public class ScanAnimation : View
    {
        private const int DELAY = 100;
        /// <summary>
        /// Top of the sweep in pixels, also used as the border stroke width.
        /// </summary>
        private const int INITIAL_POS = 25;
        private bool fwd = true;
        private int pos;
        private object mSvgLock = new object();

        private long lastTick;

        private Paint paintRedLine;
        private int left, right;
        private int animWidth;

        private int fwdCount;
        private const int fwdJump = 5;

        private int viewHeight;
        private int viewWidth;

        private GradientDrawable border;

        public ScanAnimation(Context context = null) : base(Android.App.Application.Context)
        {
            init();

        }

        public ScanAnimation(Context context, IAttributeSet attrs) : base(context, attrs) {
            init();
       }

        private void init()
        {

            // Zero makes the first draw's elapsed time large enough to move the line at once.
            lastTick = 0;
            paintRedLine = new Paint();


            var redColor = Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.scanAnimationColor);
            var color = new Android.Graphics.Color(redColor);
            paintRedLine.Color = color;

            paintRedLine.SetStyle(Paint.Style.Stroke);
            paintRedLine.StrokeWidth = 3;

            border = new GradientDrawable();
            SetBackgroundStrokeToNormal();
            Background = border;
        }

        public void SetBackgroundStrokeToOffline()
        {
            border.SetStroke(INITIAL_POS, Android.Graphics.Color.Argb(140, 239, 71, 61));

        }

        public void SetBackgroundStrokeToNormal()
        {
            border.SetStroke(INITIAL_POS, Android.Graphics.Color.Argb(75, 0, 0, 0));

        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            viewHeight = h;
            viewWidth = w;

            pos = INITIAL_POS;
            // For a view 125 pixels high, the line sweeps between y 25 and 100. Left and right
            // leave a margin of one thirtieth of the width on each side.
            animWidth = viewHeight - pos;
            left = w / 30;
            right = w - left;
        }

        protected override void OnDraw(Canvas canvas)
        {
            lock (mSvgLock)
            {

                var nowTick = DateTime.Now.Ticks;
                // DateTime ticks are 100 ns, so dividing by 1000 gives units of 0.1 ms, and a
                // DELAY of 100 means at least 10 ms between steps.
                var delta = (nowTick - lastTick) / 1000;

                if (delta >= DELAY)
                {
                    if (fwd && pos < animWidth)
                    {
                        pos += fwdJump;
                        fwdCount++;

                        if (pos >= animWidth)
                        {
                            fwd = false;

                        }
                    }
                    else
                    {
                        pos += -fwdJump;
                        fwdCount += -1;
                        if (pos <= INITIAL_POS)
                        {
                            fwd = true;

                        }
                    }
                    lastTick = DateTime.Now.Ticks;
                }
                // A rectangle one pixel high, stroked 3 pixels wide, forms the line.
                canvas.DrawRect(left, pos, right, pos + 1, paintRedLine);

                // Requesting another draw from inside OnDraw keeps the animation running as long
                // as the view is drawn.
                PostInvalidate();
            }
        }

        public void Show()
        {
            Post(new Action(() =>
            {
                Visibility = ViewStates.Visible;

            }));
        }

        public void Hide()
        {

            Post(new Action(() =>
            {
                Visibility = ViewStates.Gone;

            }));
        }
    }
}
