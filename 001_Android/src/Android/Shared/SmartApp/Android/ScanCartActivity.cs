/*
 * Screen where the user scans a cart barcode. OnCreate sets up the nav bar, instruction image and
 * fonts. It binds the prompt text to the view model's cart type key and adds the optional
 * multiple-carts button. The scanner is created in OnResume and removed in OnPause, so it runs
 * only while the screen is in the foreground, and it is paused while the side drawer is open.
 * Scanned codes go to the view model's DidScanBarcode.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Platforms.Android.Views;
using Shared;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;
using TFC = Android.Support.V4.Content;
using MvvmCross.Binding.BindingContext;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Fixed to portrait, so turning the device does not recreate the activity.
    /// </summary>
    [Activity(Label = "ScanCartActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScanCartActivity : MenuableActivity<ScanCartViewModel>
    {
        private IAndroidScannerManager scannerManager;
        private RelativeLayout backBtnLayout;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            backBtnLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);

            ImageView scanInstructionImage = FindViewById<ImageView>(Resource.Id.scanInstructionImage);
            // The image is requested only when the view model returns a non-empty drawable name;
            // otherwise the layout's own image stays.
            string instructionDrawableName = ViewModel.getInstructionDrawableName();
            if (!String.IsNullOrEmpty(instructionDrawableName))
            {
                SmartResolver.GetInstance<IImageExtension>().GetImage(instructionDrawableName, scanInstructionImage);
            }

            overrideFonts(false, FindViewById(Resource.Id.contentLayout));
            overrideFonts(false, FindViewById(Resource.Id.navBarLayout));

            SmartPlaceHolderTextView scanCartTextView = this.FindViewById<SmartPlaceHolderTextView>(Resource.Id.scanCartTextView);
            // Through an MvvmCross binding, the prompt's placeholder key follows vm.cartTypeKey
            // and updates when it changes.
            this.CreateBinding(scanCartTextView).For(tv => tv.PlaceHolderKey).To((ScanCartViewModel vm) => vm.cartTypeKey).Apply();

            checkConfiguration();
        }

        private void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            IBarcodeTypes barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout parent = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);

            // Sets the scanner up for cart barcode types inside the scan-area layout. The view
            // model decides whether the check digit is stripped from scanned codes.
            scannerManager.Initialize(barcodeTypes.getCart(), parent, ViewModel.shouldRemoveCheckDigitAfterScan());
            scannerManager.AttachOnScannedEvent(ViewModel.DidScanBarcode);
        }

        private void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        private void checkConfiguration()
        {
            // A missing configuration, user-flow section or flag all count as false, which hides
            // the button.
            bool? config = ViewModel.GetAppConfiguration()?.userFlowConfiguration?.allowMultipleCarts;
            var allowMultipleCarts = config ?? false;

            if (allowMultipleCarts)
            {
                SmartPlaceHolderTextView moreThanOneCartButton = FindViewById<SmartPlaceHolderTextView>(Resource.Id.moreThanOneCartButton);
                overrideFonts(true, moreThanOneCartButton);
                safeClickImposer.Impose(moreThanOneCartButton, ViewModel.AddMultipleCarts);

                // The button label tracks the same cart type key as the prompt text.
                this.CreateBinding(moreThanOneCartButton).For(bt => bt.PlaceHolderKey).To((ScanCartViewModel vm) => vm.cartTypeKey).Apply();
            }
            else
            {
                TextView moreThanOneCartButton = FindViewById<TextView>(Resource.Id.moreThanOneCartButton);
                moreThanOneCartButton.Visibility = ViewStates.Gone;
            }
        }

        public override void OnBackPressed()
        {
            // Returns early once an earlier back navigation has finished (backPressed), or when
            // onInterceptBackNavigation returns false. Presses made before navigation completes
            // still get through.
            if (backPressed || !onInterceptBackNavigation()) { return; }

            if (backBtnLayout.Visibility == ViewStates.Visible)
            {
                // Stops the visible back button from taking further taps while navigation runs.
                backBtnLayout.Clickable = false;
            }

            var scanCartViewNavigator = SmartResolver.GetInstance<IScanCartViewNavigator>();
            scanCartViewNavigator.NavigateBack(onNavigationComplete: () =>
            {
                backPressed = true;
            });
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_scan_cart;
        }

        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pairs with InitializeScanner in OnResume, so each resume creates a fresh scanner. A
            // forced collection of all generations follows.
            DeInitializeScanner();
            System.GC.Collect(System.GC.MaxGeneration);
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            scannerManager = null;
            // Also disposes the scan-cart top nav bar resolved from SmartResolver.
            SmartResolver.GetInstance<IScanCartTopNavBar>().Dispose();
            base.OnDestroy();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Null-conditional because a drawer event can arrive before OnResume has created the
            // scanner, or after OnDestroy has cleared it.
            scannerManager?.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager?.Resume();
        }
    }
}
