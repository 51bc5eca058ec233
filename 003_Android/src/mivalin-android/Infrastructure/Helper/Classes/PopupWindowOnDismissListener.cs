/*
 * Forwards a popup window's dismiss event to an Action, then disposes this listener.
 */
using System;
using Android.Widget;
using Android.Runtime;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    public class PopupWindowOnDismissListener : Java.Lang.Object, PopupWindow.IOnDismissListener
    {
        private Action dismiss;

        public PopupWindowOnDismissListener()
        {

        }

        public PopupWindowOnDismissListener(Action dismiss)
        {
            this.dismiss = dismiss;
        }

        public void OnDismiss()
        {
            dismiss?.Invoke();
            // Disposing right after the callback means this listener serves a single dismissal.
            base.Dispose();
        }
    }
}
