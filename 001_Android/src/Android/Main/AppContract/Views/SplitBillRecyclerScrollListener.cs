/*
 * Turns raw RecyclerView scroll deltas into a callback that fires only when the scroll direction
 * changes, and at most once between idle states. The constructor starts settled with "up"
 * recorded, so the first downward scroll fires false at once. Further calls wait until the list
 * goes idle and the direction then differs, for example down, idle, then up fires true.
 */
using System;
using Android.Support.V7.Widget;

namespace com.mivalin.android.core {

    public class SplitBillRecyclerScrollListener: RecyclerView.OnScrollListener {
        private Action<bool> onScrolled;
        private bool scrollUp = false;
        private bool didSettle = false;
        private bool lastCallScrollUp = false;

        public SplitBillRecyclerScrollListener(Action<bool> onScrolled) {
            this.onScrolled = onScrolled;
            didSettle = true;
            lastCallScrollUp = true;
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState) {
            base.OnScrollStateChanged(recyclerView, newState);
            if(newState == RecyclerView.ScrollStateIdle)
                didSettle = true;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy) {
            base.OnScrolled(recyclerView, dx, dy);

            // Zero vertical movement, such as a purely horizontal scroll, leaves the recorded
            // direction untouched.
            if(dy == 0) {
                return;
            }

            if(dy > 0) {
                scrollUp = false;
            }else if(dy < 0) {
                scrollUp = true;
            }

            // Clearing didSettle here blocks more callbacks until OnScrollStateChanged reports
            // idle.
            if(didSettle && lastCallScrollUp != scrollUp) {
                didSettle = false;
                onScrolled.Invoke(scrollUp);
                lastCallScrollUp = scrollUp;
            }
        }
    }
}
