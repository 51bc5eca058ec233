/*
 * Runs the gift card scanning screen. OnCreate resolves the scanner manager, builds the nav bar
 * and wires the cancel button; LoadView binds the instructions text to the view model. setNavBar
 * binds the top bar totals and the cart counter. The scanner is set up in OnResume and removed in
 * OnPause, so it only exists while the screen is in the foreground. Each scan pauses the scanner
 * before the view model gets the barcode. Cancel and all cart controls return to the cart through
 * the view model.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Shared;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;

namespace com.mivalin.android.core
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait,
        Label = "GiftCardValidationView")]
	public class GiftCardValidationView : MenuableActivity<GiftCardValidationViewModel>
	{
        private IAndroidScannerManager scannerManager;

        private int _calculatedCount = 0;
        /// <summary>
        /// The setter redraws the counter label, so every binding update shows at once.
        /// </summary>
        public int calculatedCount
        {
            get
            {
                return _calculatedCount;
            }
            set
            {
                _calculatedCount = value;
                setCounterText(_calculatedCount);
            }
        }

        /// <summary>
        /// Text longer than three characters shows as "999+": 1000 gives "999+" and 999 stays
        /// "999". Does nothing until setNavBar has found the counter view.
        /// </summary>
        private void setCounterText(int calculatedCount)
        {
            if (itemCounterTextView != null)
            {
                if (calculatedCount.ToString().Length > 3)
                {
                    itemCounterTextView.Text = "999+";
                }
                else
                {
                    itemCounterTextView.Text = calculatedCount.ToString();
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // OnPause clears this field, and initializeScanner resolves it again when it is null.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            setNavBar();
            var titleTextView = FindViewById<SmartScalableTextView>(Resource.Id.giftCardTitleTextView);
			// Kept in a field because LoadView binds its Key to the view model.
			instructionsTextView = FindViewById<SmartScalableTextView>(Resource.Id.giftCardInstructionsTextView);
            var cancelButtonTextView = FindViewById<SmartButton>(Resource.Id.giftCardCancelBtn);
			safeClickImposer.Impose(cancelButtonTextView, this.navigateBackToCart);
            FontsManager.Instance.overrideFonts(new List<View>(new View[] {titleTextView,instructionsTextView,cancelButtonTextView}), true);
        }

        private SmartScalableTextView instructionsTextView;
        private TextView itemCounterTextView;

        protected override void LoadView()
        {
            base.LoadView();

            var bindingSet = this.CreateBinding(instructionsTextView);
            bindingSet.For(v => v.Key).To((GiftCardValidationViewModel vm) => vm.InstructionsTitle);
            bindingSet.Apply();
        }

        protected override int getContentView()
        {
            return Resource.Layout.gift_card_validation_view;
        }

        /// <summary>
        /// Separator visibility is copied from the top nav bar. Each price binding is added only
        /// when the nav bar exposes the matching text view: Price feeds TotalVatIncludedPrice,
        /// TotalGrossPrice feeds TotalVatExcludedPrice and TotalReductionPrice feeds TotalDiscount.
        /// </summary>
        protected override void setNavBar()
        {
            base.setNavBar();

            var menuSeparatorView = FindViewById<View>(Resource.Id.separatorMenu);
            var backSeparatorView = FindViewById<View>(Resource.Id.separatorBack);

            if (menuSeparatorView != null)
            {
                menuSeparatorView.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            }

            if (backSeparatorView != null)
            {
                backSeparatorView.Visibility = topNavBarView.GetBackSeparatorViewStates();
            }

            SmartResolver.GetInstance<IMainActivityTopNavBar>().InitializeBackButton(Window.DecorView);

            var totalGrossPriceTextView = topNavBarView?.getTotalVatIncludedTextView();
            var bindingSet = this.CreateBindingSet<GiftCardValidationView, GiftCardValidationViewModel>();
            if (totalGrossPriceTextView != null)
            {
                bindingSet.Bind(topNavBarView).For(nav => nav.TotalVatIncludedPrice).To(ViewModel => ViewModel.Price);
                bindingSet.Apply();
            }

            var totalVatExcludedPriceTextView = topNavBarView?.getTotalVatExcludedTextView();
            if (totalVatExcludedPriceTextView != null)
            {
                bindingSet.Bind(topNavBarView).For(nav => nav.TotalVatExcludedPrice).To(ViewModel => ViewModel.TotalGrossPrice);
                bindingSet.Apply();
            }

            var totalDiscount = topNavBarView?.getTotalDiscountTextView();
            if (totalDiscount != null)
            {
                bindingSet.Bind(topNavBarView).For(nav => nav.TotalDiscount).To(ViewModel => ViewModel.TotalReductionPrice);
                bindingSet.Apply();
            }

			var checkoutButton = FindViewById<ImageView>(Resource.Id.checkoutButton);
			var checkoutLayoutGroup = FindViewById<ViewGroup>(Resource.Id.checkoutLayout);
            // The counter view is found here, so counter updates that arrive before this line are
            // not shown.
            itemCounterTextView = FindViewById<TextView>(Resource.Id.tvCartCounter);

            // The count comes from MainViewModel.ItemsCount, not from the gift card view model.
            this.CreateBinding(this).For(activity => activity.calculatedCount).To((MainViewModel vm) => vm.ItemsCount).Apply();
            // Writes the current count now that the label exists.
            setCounterText(calculatedCount);


			safeClickImposer.Impose(checkoutButton, this.navigateBackToCart);
			safeClickImposer.Impose(checkoutLayoutGroup, this.navigateBackToCart);
            safeClickImposer.Impose(itemCounterTextView, this.navigateBackToCart);

			FontsManager.Instance.overrideFont(itemCounterTextView, true);

        }

        /// <summary>
        /// Runs on every resume. The scanner reads gift card barcode types in the scan area layout,
        /// and the view model decides whether the check digit is removed after a scan.
        /// </summary>
        private void initializeScanner()
        {
            var giftCardLayout = FindViewById<RelativeLayout>(Resource.Id.giftCardScanArea);

            var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            if (scannerManager == null)
            {
                scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            }
            scannerManager.Initialize(barcodeTypes.getGiftCard(), giftCardLayout, ViewModel.shouldRemoveCheckDigitAfterScan());

            scannerManager.AttachOnScannedEvent((sender, parameters) =>
            {
                // Pausing first stops further scans from arriving while the view model handles
                // this one.
                scannerManager.Pause();
                ViewModel.didScanBarcode(sender, parameters);
            });
        }

        /// <summary>
        /// Clearing the field makes the next initializeScanner resolve a new manager.
        /// </summary>
        private void DeInitializeScanner()
        {
            scannerManager.Remove();
            scannerManager = null;
        }

        protected override void OnResume()
        {
            base.OnResume();
            initializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
        }

		/// <summary>
		/// Shared by cancel, the checkout button, the checkout layout and the item counter.
		/// </summary>
		private void navigateBackToCart()
		{
			ViewModel.navigateBackToCart();
		}
	}
}
