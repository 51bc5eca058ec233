/*
 * Holds two listener helpers. RecyclerSafeClickListener runs its action for one invocation and
 * then ignores further invocations for 1.5 s; Dispose cancels the pending reset.
 * PullToRefreshListener forwards SwipeRefreshLayout refresh events to an Action.
 */
#region

using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Support.V4.Widget;
using Android.Views;

#endregion

namespace com.mivalin.android.core.sdk
{
    public class RecyclerSafeClickListener : IDisposable
    {
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// This is the gate that invoke sets under the lock. The delayed continuation clears it.
        /// </summary>
        private bool isInvoking { get; set; }

        public RecyclerSafeClickListener()
        {
            tokenSource = new CancellationTokenSource();
        }
        public void setAction(Action<View, int> action)
        {
            onClickAction = action;
        }
        public void invoke(View view, int position)
        {
            // Locking on the instance serializes concurrent invokes. The action itself runs while
            // the lock is held.
            lock (this)
            {
                // Example: a tap at 0 s runs the action, a tap at 1.0 s is ignored, and a tap
                // after 1.5 s runs it again.
                if (isInvoking)
                    return;
                isInvoking = true;
                onClickAction?.Invoke(view,position);
                startDelay();
            }
        }

        private Action<View, int> onClickAction;

        private void startDelay()
        {
            Task.Delay(TimeSpan.FromSeconds(1.5), tokenSource.Token).ContinueWith(task =>
            {
                // If Dispose cancelled the delay, isInvoking stays true and later invokes return
                // early.
                if (task.IsCanceled)
                    return;
                isInvoking = false;
            });
        }

        public void Dispose()
        {
            if (tokenSource != null)
            {
                // Cancelling before disposing makes any pending delay finish as cancelled, so it
                // does not reset the gate.
                tokenSource.Cancel();
                tokenSource.Dispose();
                tokenSource = null;
            }
                
        }
    }

    public class PullToRefreshListener : Java.Lang.Object, SwipeRefreshLayout.IOnRefreshListener
    {

        private Action refresh;

        public PullToRefreshListener(Action refresh)
        {
            this.refresh = refresh;
        }
        public void OnRefresh()
        {
            refresh.Invoke();
        }
    }
}
