/*
 * Shows the payment options screen. OnCreate sets up the nav bar, binds the nav bar's
 * VAT-inclusive totals view to the view model's Price when that view exists, and applies fonts to
 * the success text and the options card. LoadView initialises the success banner. Back navigation
 * goes through the checkout navigator and then finishes this activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.Controls;
using Shared;
using System;
using Android.Graphics.Drawables.Shapes;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Object = Java.Lang.Object;
using Trace = Android.Util.Log;
using Android.Text;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using System.Collections.Generic;
using Android.Text.Style;
using Android.Views.InputMethods;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Activity that shows the customer's options to pay for the order after a successful validation. Inherits from <see cref="MenuableActivity{TViewModel}"/>.
    /// </summary>
    [Activity(Label = "PaymentOptionsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentOptionsView : MenuableActivity<PaymentOptionsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            overrideFonts(false);

            // The nav bar, or its totals view, may be absent, so the price binding is created only
            // when both are present.
            var totalsIncludingVATView = topNavBarView?.getTotalVatIncludedTextView();
            if (totalsIncludingVATView != null)
            {
                this.CreateBinding(totalsIncludingVATView).For(tv => tv.Currency).To<PaymentOptionsViewModel>(vm => vm.Price).Apply();
            }

            var list = new List<View>
            {
                FindViewById(Resource.Id.wellDoneTextView),
                FindViewById(Resource.Id.paymentOptionsCardView)
            };
            // These two views get the alternate font setting, separate from the
            // overrideFonts(false) call made above.
            FontsManager.Instance.overrideFonts(list, true);
        }

        protected override void LoadView()
        {
            base.LoadView();
            var bannerView = FindViewById<BannerView>(Resource.Id.validationSuccessLayout);
            var backgroundDrawable = Resources.GetDrawable(Resource.Drawable.validationSuccessBackground);
            // The background is passed as a loaded drawable, while the success icon is passed as a
            // resource id.
            bannerView.init(backgroundDrawable, Resource.Drawable.validationSuccess);
        }
        public override void OnBackPressed()
        {
            // The backPressed flag keeps repeated presses from navigating back more than once. The
            // navigator is told to go back first, and Finish then closes this activity.
            if (!backPressed && onInterceptBackNavigation())
            {
                backPressed = true;
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
                Finish();
            }
        }
        protected override void OnPause()
        {
            base.OnPause();

            GC.Collect();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_payment_options;
        }
    }
}
