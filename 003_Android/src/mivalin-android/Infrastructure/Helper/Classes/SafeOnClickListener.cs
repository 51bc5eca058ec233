/*
 * Wraps a click action so that further clicks are ignored until 1.5 seconds after a handled click.
 * OnClick runs the action under a lock and sets a flag, then a delayed task clears the flag unless
 * disposal has cancelled the delay.
 */
using System;
using Android.Runtime;
using System.Threading;
using Android.Views;
using Java.Lang;
using System.Threading.Tasks;

namespace com.mivalin.android.core.sdk
{
    public class SafeOnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        /// <summary>
        /// The JNI constructor leaves onClick null, so clicks through it invoke nothing but still
        /// start the delay.
        /// </summary>
        public SafeOnClickListener(IntPtr intPtr, JniHandleOwnership jniHandleOwnership)
            : base(intPtr, jniHandleOwnership)
        {
            cancellationToken = new CancellationTokenSource();
        }
        Action onClick;
        bool isInvoking;
        CancellationTokenSource cancellationToken;

        public SafeOnClickListener(Action action)
        {
            cancellationToken = new CancellationTokenSource();
            onClick = action;
        }

        public void OnClick(View v)
        {
            lock (this)
            {
                if (isInvoking)
                    return;
                isInvoking = true;
                onClick?.Invoke();

            }
            // The delay starts after the action returns and outside the lock, so the 1.5 seconds
            // run from the end of the action.
            startDelay();
        }

       

        private void startDelay()
        {
            Task.Delay(TimeSpan.FromSeconds(1.5), cancellationToken.Token).ContinueWith(task =>
            {
                if (task.IsCanceled)
                    return;
                isInvoking = false;
            });
        }

        /// <summary>
        /// Cancelling the token stops any pending reset of the flag, and the action is released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (cancellationToken != null)
                {
                    cancellationToken.Cancel();
                    cancellationToken.Dispose();
                    cancellationToken = null;
                }
                onClick = null;
            }
            base.Dispose(disposing);
        }
    }
}
