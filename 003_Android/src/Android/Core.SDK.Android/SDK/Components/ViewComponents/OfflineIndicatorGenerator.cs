/*
 * Creates one invisible label pinned to the top center of a RelativeLayout and fades it in or out.
 * The generator keeps the last created label, so generateOfflineIndicatorTextView must run first;
 * show, hide and remove do nothing before that or after remove.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk {
    public class OfflineIndicatorGenerator {
        private SmartTextView offlineIndicatorTextView;

        public TextView generateOfflineIndicatorTextView(Context context) {
            // Each call replaces the stored label, so an earlier one can no longer be shown,
            // hidden or removed here.
            offlineIndicatorTextView = new SmartTextView(context);
            offlineIndicatorTextView.Key = "offlineModeDetectionText";

            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            offlineIndicatorTextView.TextAlignment = TextAlignment.Center;
            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            layoutParams.AddRule(LayoutRules.AlignParentTop);
            // Only the top gets padding, 30 pixels.
            offlineIndicatorTextView.SetPadding(0, 30, 0, 0);
            offlineIndicatorTextView.LayoutParameters = layoutParams;
            // The label takes its place in the layout while invisible; show animates alpha to 1
            // over 250 ms.
            offlineIndicatorTextView.Alpha = 0;
            
            
            return offlineIndicatorTextView;
        }

        public void show() {
            offlineIndicatorTextView?.Animate().SetDuration(250).Alpha(1);
        }

        public void hide() {
            offlineIndicatorTextView?.Animate().SetDuration(250).Alpha(0);
        }

        public void remove() {
            if(offlineIndicatorTextView == null)
                return;

            var parent = offlineIndicatorTextView.Parent as ViewGroup;
            // A label with no parent is not removed from anything, but the field is still cleared.
            parent?.RemoveView(offlineIndicatorTextView);
            offlineIndicatorTextView = null;

            
        }
    }
}
