/*
 * Runs an Action 250 ms after a dialog is shown by attaching a continuation to Task.Delay. The
 * delay is tied to a cancellation token created per listener.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    public class DialogOnShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
    {
        private Action OnShowAction;
        private CancellationTokenSource cancellationToken;

        public DialogOnShowListener(Action onShow)
        {
            cancellationToken = new CancellationTokenSource();
            OnShowAction = onShow;
        }
        public void OnShow(IDialogInterface dialog)
        {
            // ContinueWith uses its default scheduler here, so the action may run on a thread-pool
            // thread rather than the UI thread.
            Task.Delay(TimeSpan.FromMilliseconds(250), cancellationToken.Token).ContinueWith(task =>
            {
                // A cancelled delay skips the action.
                if (task.IsCanceled)
                    return;
                invokeOnShow();
            });
        }
        private void invokeOnShow()
        {
            OnShowAction?.Invoke();
        }
    }

}
