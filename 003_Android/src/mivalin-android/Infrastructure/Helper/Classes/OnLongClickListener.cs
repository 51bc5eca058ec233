/*
 * Long-click listener whose Func result tells Android whether the event was consumed; a null Func
 * returns false.
 */
using System;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    public class OnLongClickListener : Java.Lang.Object, View.IOnLongClickListener
    {
        private Func<bool> onClick;

        public OnLongClickListener(Func<bool> onClick)
        {
            this.onClick = onClick;
        }
        public bool OnLongClick(View v)
        {
            return onClick != null && onClick();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // After dispose, later long clicks return false.
                onClick = null;
            }

            base.Dispose(disposing);
        }
    }
}
