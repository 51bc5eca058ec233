/*
 * Routes confirmed single taps to a list of underlay buttons.
 */
using System.Collections.Generic;
using Android.Views;

namespace com.mivalin.android.core
{
    public class SwipedUnderlayButtonGestureListener : GestureDetector.SimpleOnGestureListener
    {
        public List<UnderlayButton> buttons { get; set; }

        /// <summary>
        /// Buttons are tried in list order, and the first whose drawn region contains the tap
        /// raises its click and stops the loop. Returns true even when nothing is hit.
        /// </summary>
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            if (buttons != null)
            {
                foreach (UnderlayButton button in buttons)
                {
                    if (button != null && button.OnClick(e.GetX(), e.GetY()))
                        break;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The buttons are disposed and the list dropped only on managed disposal.
            if(disposing && buttons != null)
            {
                foreach (UnderlayButton button in buttons)
                {
                    button.Dispose();
                }
                buttons = null;
            }
            base.Dispose(disposing);
        }
    }
}
