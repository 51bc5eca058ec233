/*
 * Click listener that wraps either a parameterless Action or an Action taking the clicked view.
 * The constructor used decides which field is set; the other stays null.
 */
using Android.Runtime;
using Android.Views;
using Java.Lang;
using System;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class OnClickListener : Object, View.IOnClickListener
    {
        private Action onClick;
        private Action<View> onViewClick;

        public OnClickListener(Action action)
        {
            onClick = action;
        }

        public OnClickListener(Action<View> action)
        {
            onViewClick = action;
        }

        public void OnClick(View v)
        {
            // Only the field set by the constructor is non-null, so one action runs per click.
            onClick?.Invoke();
            onViewClick?.Invoke(v);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases only the parameterless action's reference on dispose.
                onClick = null;
            }

            base.Dispose(disposing);
        }
    }
}
