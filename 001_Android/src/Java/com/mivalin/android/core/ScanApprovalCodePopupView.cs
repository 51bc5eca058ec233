/*
 * Shows a non-cancelable approval-code popup that closes itself after a set number of seconds or
 * when the close button is tapped. However it closes, the dismiss listener cancels the shared
 * token source and runs the callback, and that cancellation stops the pending timer.
 */
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;
using Shared;
using Exception = System.Exception;

namespace com.mivalin.android.core
{
    public class ScanApprovalCodePopupView : AlertDialogBase
    {
        SmartTextView textView;
        ImageView closeButton;

        System.Action callback;
        CancellationTokenSource tokenSource;
        private int autoRemoveInSec;

        /// <summary>
        /// The caller owns the token source; cancelling it elsewhere stops the auto-close, though
        /// the dialog stays open.
        /// </summary>
        public void Show(int autoRemoveInSec, CancellationTokenSource cancellationToken, System.Action callback)
        {
            this.callback = callback;
            this.autoRemoveInSec = autoRemoveInSec;
            this.tokenSource = cancellationToken;

            Show();
        }

        protected override bool cancelable()
        {
            return false;
        }

        protected override int getViewResourceId()
        {
            return Resource.Layout.view_scan_approval_code;
        }

        protected override void onCreateDialog(AlertDialog dialog)
        {
            FontsManager.Instance.overrideFont(textView, true);
            dialog.SetOnDismissListener(new DialogOnDismissListener(() => { tokenSource?.Cancel(); callback?.Invoke(); }));
            closeButton.SetOnClickListener(new OnClickListener(() => closeButtonClicked(dialog)));

            // Example: an autoRemoveInSec of 10 dismisses the dialog after ten seconds unless the
            // token is cancelled first, as it is when the user closes the dialog.
            System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(autoRemoveInSec), tokenSource.Token)
                .ContinueWith(
                    (t) =>
                    {
                        // A cancelled delay means the dialog was already dismissed or the caller
                        // cancelled, so nothing is done.
                        if (t.IsCanceled)
                        {
                            return;
                        }
                        
                        dialog?.Dismiss();
                    });
        }

        protected override void onInflateView(View view)
        {
            textView = view.FindViewById<SmartTextView>(Resource.Id.scanApprovalCodeTextView);
            closeButton = view.FindViewById<ImageView>(Resource.Id.closeButton);
        }

        void closeButtonClicked(AlertDialog dialog)
        {
            dialog.Dismiss();
        }
    }
}
