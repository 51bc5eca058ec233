/*
 * Adapts an Action to Android's dialog dismiss listener; the parameterless constructor gives a
 * listener that does nothing.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class DialogOnDismissListener : Object, IDialogInterfaceOnDismissListener
    {
        private Action dismiss;
        public DialogOnDismissListener()
        {
        }

        public DialogOnDismissListener(Action dismiss)
        {
            this.dismiss = dismiss;
        }

        public void OnDismiss(IDialogInterface dialog)
        {
            // The dialog argument is not passed on.
            dismiss?.Invoke();
        }
    }
}
