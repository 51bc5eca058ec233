/*
 * Shows a bottom-anchored confirm or cancel dialog that reports the user's choice through one
 * completion callback. show stores the callback and an optional timeout before calling the base
 * Show. onInflateView looks up the buttons, and onCreateDialog wires them and arranges a timed
 * auto-dismiss. Every close path, whether a button or the timer, goes through dialog dismissal, so
 * the callback fires from the dismiss listener.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class ByobBottomDialogView : AlertDialogBase
    {
        private Action<bool> completionHandler;
        private SmartButton confirmButton;
        private SmartButton cancelButton;
        private TextView titleTextView;
        private int autoRemoveInSec;

        /// <summary>
        /// Both values have to be stored before Show, because onCreateDialog reads them when it
        /// builds the dialog.
        /// </summary>
        public void show(int autoRemoveInSec, Action<bool> completionHandler)
        {
            this.completionHandler = completionHandler;
            this.autoRemoveInSec = autoRemoveInSec;

            this.Show();
        }

        /// <summary>
        /// Returning false blocks back-press and outside-touch dismissal, leaving the two buttons
        /// and the timer as the ways to close it.
        /// </summary>
        protected override bool cancelable()
        {
            return false;
        }

        protected override int getViewResourceId()
        {
            return Resource.Layout.dialog_byob;
        }

        protected override void onCreateDialog(AlertDialog dialog)
        {
            // The token is shared by the timer and the dismiss listener, so a manual dismiss
            // cancels the pending auto-dismiss.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            // The click handlers set this captured flag before dismissing. It stays false on
            // cancel and on timeout.
            bool confirm = false;
            confirmButton.SetOnClickListener(new OnClickListener(() =>
            {
                confirm = true;
                dialog.Dismiss();
            }));

            cancelButton.SetOnClickListener(new OnClickListener(() =>
            {
                confirm = false;
                dialog.Dismiss();
            }));

            // Relies on onInflateView having already assigned the buttons. The listener cancels
            // the timer first, then passes the final choice to the callback.
            dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
            {
                cancellationTokenSource?.Cancel();
                completionHandler?.Invoke(confirm);
            }));

            FontsManager.Instance.overrideFonts(new System.Collections.Generic.List<Android.Views.View>(new View[] { confirmButton, cancelButton, titleTextView}), true);

            var dialogWindow = dialog.Window.Attributes;
            dialogWindow.Gravity = GravityFlags.Bottom;

            // Since our dialog is displayed over the Popup, we need to get rid of the Touch-Blocker.
            dialogWindow.Flags &= ~WindowManagerFlags.DimBehind;

            dialog.Window.Attributes = dialogWindow;

            // A value of 0 or less means no auto-dismiss. For example, 5 dismisses after five
            // seconds with confirm false, unless a button is pressed first.
            if (autoRemoveInSec > 0)
            {
                Task.Delay(TimeSpan.FromSeconds(autoRemoveInSec), cancellationTokenSource.Token)
                .ContinueWith((t) =>
                {
                    // A cancelled delay means the dialog was already dismissed, so it is not
                    // dismissed a second time.
                    if (t.IsCanceled)
                        return;
                    dialog.Dismiss();
                });
            }
        }

        protected override void onInflateView(View view)
        {
            confirmButton = view.FindViewById<SmartButton>(Resource.Id.confirmButton);
            cancelButton = view.FindViewById<SmartButton>(Resource.Id.cancelButton);
            titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
        }
    }
}
