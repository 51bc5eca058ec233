/*
 * Base activity for cashier payment screens. Subclasses supply the resource ids of the animation
 * web view, title, separators and back-button views. OnCreate sets up the top bar first, then
 * optionally loads a local HTML progress animation. setNavBar binds the bar's total to the view
 * model's Price. It takes back-button visibility, label and click behaviour from the resolved
 * IPosPaymentTopNavBar.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using com.mivalin.android.core.sdk;
using Shared;
using com.mivalin.payment.cashier.core;
using MivaLin.ServiceAgent;
using MvvmCross.Binding.BindingContext;


namespace com.mivalin.android.payment.cashier
{
    [Activity(Label = "PosPaymentViewBase")]
    public abstract class PosPaymentViewBase<TViewModel> : MenuableActivity<TViewModel> where TViewModel : PosPaymentViewModelBase
    {
        protected Android.Webkit.WebView progressAnimationWebView;

        private RelativeLayout goBackView;
        protected abstract int getAnimationWebViewResId();

        protected abstract int getTitleTextViewResId();

        protected abstract int getMenuSeparatorViewResId();

        protected abstract int getBackSeparatorViewResId();

        protected abstract int getBackContainerViewResId();

        protected abstract int getBackTextViewResId();
        /// <summary>
        /// Set once in OnCreate from shouldPerformAnimation; when false the animation web view is
        /// left unconfigured and unloaded.
        /// </summary>
        protected bool needAnimations;
        protected IPosPaymentTopNavBar paymentTopNavBar;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Runs after base.OnCreate because it resolves views by id and binds to ViewModel.
            setNavBar();
            overrideFonts();
		    progressAnimationWebView = FindViewById<WebView>(getAnimationWebViewResId());
            needAnimations = shouldPerformAnimation();
            if (needAnimations)
            {
                // Overview mode with a wide viewport fits the animation page to the view's width,
                // and scrolling and zoom are turned off.
                progressAnimationWebView.Settings.LoadWithOverviewMode = true;
                progressAnimationWebView.Settings.UseWideViewPort = true;
                progressAnimationWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                progressAnimationWebView.Settings.BuiltInZoomControls = false;
                progressAnimationWebView.SetScrollContainer(false);
                progressAnimationWebView.HorizontalScrollBarEnabled = false;
                progressAnimationWebView.VerticalScrollBarEnabled = false;
                progressAnimationWebView.LoadUrl("file:///android_asset/verify_cart.html");
            }
        }

        protected override void setNavBar()
        {
            base.setNavBar();
			paymentTopNavBar = SmartResolver.GetInstance<IPosPaymentTopNavBar>();

            // Keeps the top bar's VAT-included total showing the view model's Price as a currency.
            this.CreateBindingSet<PosPaymentViewBase<TViewModel>, TViewModel>()
            .Bind(this.topNavBarView.getTotalVatIncludedTextView()).For(selector => selector.Currency).To(ViewModel => ViewModel.Price)
            .Apply();

			FindViewById<TextView>(getTitleTextViewResId()).Visibility = ViewStates.Gone;

			// Separator visibility is decided by the shared top bar view, not by this activity.
			FindViewById(getMenuSeparatorViewResId()).Visibility = topNavBarView.GetMenuSeparatorViewStates();
            FindViewById(getBackSeparatorViewResId()).Visibility = topNavBarView.GetBackSeparatorViewStates();

            goBackView = FindViewById<RelativeLayout>(getBackContainerViewResId());
            TextView goBackTxt = FindViewById<TextView>(getBackTextViewResId());

            // Invisible rather than Gone, so the back container keeps its layout space when
            // hidden.
            goBackView.Visibility = paymentTopNavBar.ShowBackButton() ? ViewStates.Visible : ViewStates.Invisible;
            goBackTxt.Text = paymentTopNavBar.BackButtonText();

            // Clicks go through safeClickImposer and are handed to the registered top bar, which
            // decides whether to navigate back.
            safeClickImposer.Impose(goBackView, () => 
            {
                paymentTopNavBar.OnBackButtonClick<TViewModel>(this);
            });
        }

        protected virtual bool shouldPerformAnimation()
        {
            // Subclasses may override this, which otherwise reads useAnimations from the view
            // model's unmutable attributes.
            return ViewModel.GetUnmutableAttributes().useAnimations;
        }


        protected virtual void overrideFonts()
        {
        }

        protected virtual void handleCheckoutView()
        {
        }
    }
}
