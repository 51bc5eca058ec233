using Android.App;
using com.mivalin.payment.cashier.core;
using Resource = com.mivalin.android.core.Resource;

namespace com.mivalin.android.payment.cashier
{
    [Activity(Label = "PosPaymentView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PosPaymentView : PosPaymentViewBase<PosPaymentViewModel>
    {
        protected override int getContentView()
        {
            return Resource.Layout.view_pos_payment;
        }

        protected override int getAnimationWebViewResId()
        {
            return Resource.Id.webview;
        }

        protected override int getTitleTextViewResId()
        {
            return Resource.Id.titleTextView;
        }

        protected override int getMenuSeparatorViewResId()
        {
            return Resource.Id.separatorMenu;
        }

        protected override int getBackSeparatorViewResId()
        {
            return Resource.Id.separatorBack;
        }

        protected override int getBackContainerViewResId()
        {
            return Resource.Id.backLayout;
        }

        protected override int getBackTextViewResId()
        {
            return Resource.Id.headerBackText;
        }
    }
}
