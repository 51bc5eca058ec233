/*
 * Shows a subclass-supplied layout as an alert dialog on whichever activity is currently on top.
 * Show inflates the view and hands it to onInflateView, then builds, configures and shows the
 * dialog on the UI thread, passing it through onCreateDialog first. The class registers itself as
 * the view's attach listener. Once the view is inside the dialog window, clearBackground strips
 * padding, background and margins from the enclosing containers, and with the transparent window
 * background only the custom layout stays visible.
 */
using System;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Color = Android.Graphics.Color;

namespace com.mivalin.android.core
{
    public abstract class AlertDialogBase : Java.Lang.Object, View.IOnAttachStateChangeListener
    {
        protected abstract int getViewResourceId();
        protected abstract bool cancelable();
        protected abstract void onInflateView(View view);
        protected abstract void onCreateDialog(AlertDialog dialog);

        protected void Show()
        {
            var topActivity = SmartResolver.GetInstance<ITopActivity>();
            var currentActivity = topActivity.getTopActivity();

            // Nothing is shown when no activity is on top or it is closing, and the subclass
            // callbacks are then never called.
            if (currentActivity == null || currentActivity.IsFinishing)
                return;

            View promotDialogView = currentActivity.LayoutInflater.Inflate(this.getViewResourceId(), null);
            this.onInflateView(promotDialogView);
            promotDialogView.AddOnAttachStateChangeListener(this);

            currentActivity.RunOnUiThread(() =>
            {
                var builder = VersionCheck.GetBuilder(currentActivity);
                this.onCreateDialog(builder);
                builder.SetCanceledOnTouchOutside(this.cancelable());
                builder.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                promotDialogView.LayoutDirection = LayoutDirection.Locale;
                builder.SetView(promotDialogView);

                // Checked again because the activity can start finishing between posting this
                // action and running it.
                if (currentActivity.IsFinishing == false)
                {
                    builder.Show();
                    // Width, and optionally height, is widened after Show by editing a copy of the
                    // window attributes and assigning it back.
                    var lp = new WindowManagerLayoutParams();
                    lp.CopyFrom(builder.Window.Attributes);
                    lp.Width = LinearLayout.LayoutParams.MatchParent;
                    if (this.heightShouldMatchParent()) {
                        lp.Height = LinearLayout.LayoutParams.MatchParent;
                    }
                    builder.Window.Attributes = lp;
                }
            });
        }

        protected virtual bool heightShouldMatchParent() {
            return false;
        }

        private void clearBackground(View view)
        {
            // Walks up from the custom view: the grandparent loses padding and background, and the
            // great-grandparent loses margins; it stops at the first missing ancestor.
            var parent = view.Parent;
            if (parent == null) return;

            parent = parent.Parent;
            if (parent == null) return;

            var parentView = parent as ViewGroup;
            parentView.SetPadding(0, 0, 0, 0);
            parentView.Background = new ColorDrawable(Color.Transparent);

            parent = parent.Parent;
            if (parent == null) return;

            parentView = parent as ViewGroup;
            var layoutParams = parentView.LayoutParameters as ViewGroup.MarginLayoutParams;
            layoutParams.SetMargins(0, 0, 0, 0);
            parentView.LayoutParameters = layoutParams;

        }

        public void OnViewAttachedToWindow(View attachedView)
        {
            this.clearBackground(attachedView);
        }

        public void OnViewDetachedFromWindow(View detachedView)
        {
        }
    }


}
