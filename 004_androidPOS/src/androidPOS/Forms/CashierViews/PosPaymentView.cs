/*
 * An Android activity locked to portrait that shows the cashier payment screen of
 * PosPaymentViewModel. The overridden getters hand the base class the layout and the resource ids
 * of the views it looks up. OnCreate runs the base setup first and then wires a swipe-to-refresh
 * gesture. Each pull asks the view model whether the active order has been paid, and its callback
 * hides the refresh spinner again.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.Widget;
using com.mivalin.android.core.sdk;
using com.mivalin.payment.cashier.core;

namespace com.mivalin.android.payment.cashier
{
    [Activity(Label = "PosPaymentView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PosPaymentView : PosPaymentViewBase<PosPaymentViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Must run first, because the base sets up the content view that FindViewById
            // searches.
            base.OnCreate(bundle);

            // pulling the screen down asks the server whether the till took the payment (when no push came)
            var refreshLayout = FindViewById<SwipeRefreshLayout>(global::com.mivalin.android.core.Resource.Id.refreshLayout);
            var listener = new PullToRefreshListener(() =>
            {
                // The check completes asynchronously, through the callback passed in here.
                ViewModel.CheckActiveOrderPaid(() =>
                {
                    // Without this the spinner would keep showing after the check returns.
                    refreshLayout.Refreshing = false;
                }, false);
            });
            refreshLayout.SetOnRefreshListener(listener);
        }

        /// <summary>
        /// Layout the base inflates; the ids below must exist in it.
        /// </summary>
        protected override int getContentView()
        {
            return global::com.mivalin.android.core.Resource.Layout.view_pos_payment;
        }

        protected override int getAnimationWebViewResId()
        {
            return global::com.mivalin.android.core.Resource.Id.webview;
        }

        protected override int getTitleTextViewResId()
        {
            return global::com.mivalin.android.core.Resource.Id.titleTextView;
        }

        protected override int getMenuSeparatorViewResId()
        {
            return global::com.mivalin.android.core.Resource.Id.separatorMenu;
        }

        protected override int getBackSeparatorViewResId()
        {
            return global::com.mivalin.android.core.Resource.Id.separatorBack;
        }

        protected override int getBackContainerViewResId()
        {
            return global::com.mivalin.android.core.Resource.Id.backLayout;
        }

        protected override int getBackTextViewResId()
        {
            return global::com.mivalin.android.core.Resource.Id.headerBackText;
        }
    }
}
