/*
 * Sets a SafeOnClickListener wrapping an Action on each view passed to Impose and keeps every
 * listener created, so Dispose can dispose them all together. Impose still works after Dispose
 * because the list is recreated.
 */
using System;
using Android.Views;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
    public class SafeClickImposer : IDisposable
    {
        List<SafeOnClickListener> onClickListeners;

        public SafeClickImposer()
        {
            onClickListeners = new List<SafeOnClickListener>();
        }

        public void Impose(View view, Action action)
        {
            // A null view is skipped and no listener is created.
            if (view == null)
                return;

            // Recreates the list after Dispose so the imposer can be reused.
            if (onClickListeners == null)
                onClickListeners = new List<SafeOnClickListener>();

            var safeOnClickListener = new SafeOnClickListener(action);
            // Imposing on the same view twice keeps both listeners in the list, although only the
            // last one is set on the view.
            onClickListeners.Add(safeOnClickListener);
            view.SetOnClickListener(safeOnClickListener);
        }

        public void Dispose()
        {
            if (onClickListeners == null)
                return;
            foreach(SafeOnClickListener onClickListener in onClickListeners)
            {
                onClickListener.Dispose();
            }
            onClickListeners.Clear();
            onClickListeners = null;
        }
    }
}
