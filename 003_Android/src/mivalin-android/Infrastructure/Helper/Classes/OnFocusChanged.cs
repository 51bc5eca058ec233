/*
 * Forwards a view's focus gain or loss to an Action<bool>; the view itself is not passed on.
 */
using System;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Android.Util;
using Android.Content;
using Android.Content.Res;

namespace com.mivalin.android.core.sdk
{
    public class OnFocusChangedListener : Java.Lang.Object, View.IOnFocusChangeListener
    {
        Action<bool> handleFocusChange;

        public OnFocusChangedListener(Action<bool> handleFocusChange)
        {
            this.handleFocusChange = handleFocusChange;
        }

        public void OnFocusChange(View v, bool hasFocus)
        {
            handleFocusChange.Invoke(hasFocus);
        }
    }
}
