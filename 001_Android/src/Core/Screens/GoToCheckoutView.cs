/*
 * Runs a checkout screen that shows order totals, passes barcode scans to the view model, and
 * offers pull-to-refresh and an optional split-bill toggle. OnCreate builds the UI and the
 * bindings, but the scanner exists only between OnResume, which creates and attaches it, and
 * OnPause, which removes it. Refresh, drawer and scan events pause the scanner, and only the
 * refresh and drawer paths resume it here. The view model holds the split-bill state; this screen
 * flips it and redraws the button, icon and label to match.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Support.V4.Widget;
using Android.Support.V4.Content;
using Android.Support.Constraints;
using Android.Graphics;
using Android.Text.Style;
using Android.Text;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    [Android.App.ActivityAttribute(Label = "GoToCheckoutView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class GoToCheckoutView : MenuableActivity<GoToCheckoutViewModel>
    {
        /// <summary>
        /// Set by InitializeScanner on every resume and cleared in OnDestroy. It is still null
        /// while OnCreate runs, so the refresh callback only reads it when it fires.
        /// </summary>
        private IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            setNavBar();
            bindTotals();
            overrideFonts(true, FindViewById(Resource.Id.contentLayout));
            overrideFonts(false, FindViewById(Resource.Id.navBarLayout));

            var imageView = FindViewById<ImageView>(Resource.Id.scanInstructionImage);
            var waveDrawableName = ViewModel.getScanWaveDrawableName();
            if (!string.IsNullOrEmpty(waveDrawableName))
            {
                SmartResolver.GetInstance<IImageExtension>().GetImage(waveDrawableName, imageView);
            }

            var refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
            // The scanner stays paused while the order reloads. The completion callback passed to
            // RefreshOrder hides the refresh indicator and resumes scanning.
            var listener = new PullToRefreshListener(() =>
            {
                scannerManager.Pause();
                ViewModel.RefreshOrder(() =>
                {
                    refreshLayout.Refreshing = false;
                    scannerManager.Resume(true);
                });
            });

            refreshLayout.SetOnRefreshListener(listener);
            checkConfiguration();
        }

        private void InitializeScanner()
        {
            // A new scanner is built inside the scan-area layout on each resume, using the wave
            // barcode types and the view model's check-digit setting. DidScanBarcode is attached
            // as its scan handler.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            var scanareaViewGroup = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            scannerManager.Initialize(barcodeTypes.getWave(), scanareaViewGroup, ViewModel.shouldRemoveCheckDigitAfterScan(), false);
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
        }

        private void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        private void bindTotals()
        {
            // Each total is bound only if the nav bar exists and exposes that view; any missing
            // view is skipped.
            var totalUpTextView = topNavBarView?.getTotalVatIncludedTextView();
            if (totalUpTextView != null)
            {
                var bindingSet = this.CreateBindingSet<GoToCheckoutView, GoToCheckoutViewModel>();
                bindingSet.Bind(totalUpTextView)
                    .For(rc => rc.Currency)
                    .To(ViewModel => ViewModel.Price);
                bindingSet.Apply();
            }

            var totalDownTextView = topNavBarView?.getTotalVatExcludedTextView();
            if (totalDownTextView != null)
            {
                var bindingSet = this.CreateBindingSet<GoToCheckoutView, GoToCheckoutViewModel>();
                bindingSet.Bind(totalDownTextView)
                    .For(rc => rc.Currency)
                    .To(ViewModel => ViewModel.TotalGrossPrice);
                bindingSet.Apply();
            }

            var totalDiscountTextView = topNavBarView?.getTotalDiscountTextView();
            if (totalDiscountTextView != null)
            {
                var bindingSet = this.CreateBindingSet<GoToCheckoutView, EwpsAndGuessViewModel>();
                bindingSet.Bind(topNavBarView)
                    .For(nav => nav.TotalDiscount)
                    .To(ViewModel => ViewModel.TotalReductionPrice);
                bindingSet.Apply();
            }
        }

        private void checkConfiguration()
        {
            var splitBillLayout = FindViewById<ConstraintLayout>(Resource.Id.billSplitLayout);
            var splitBillButton = FindViewById<SmartButton>(Resource.Id.splitBillButton);
            // When the app configuration allows split bills, the section is shown and the button
            // gets a guarded tap handler. Otherwise the whole section is hidden and no handler is
            // attached.
            var splitPredefined = this.ViewModel.GetAppConfiguration().userFlowConfiguration.allowSplitBill;
            if (splitPredefined)
            {
                setSplitBill();
                splitBillLayout.Visibility = ViewStates.Visible;
                splitBillButton.Visibility = ViewStates.Visible;
                this.safeClickImposer.Impose(splitBillButton, this.splitBillButtonTapped);
            }
            else
            {
                splitBillLayout.Visibility = ViewStates.Gone;
            }
        }

        private void splitBillButtonTapped()
        {
            // The flag is flipped first, so setSplitBill reads the new state when it redraws.
            this.ViewModel.SetSplitBill(!this.ViewModel.GetSplitBill());
            setSplitBill();
        }

        private void setSplitBill()
        {
            var button = FindViewById<SmartButton>(Resource.Id.splitBillButton);
            var splitIconImageView = FindViewById<ImageView>(Resource.Id.splitBillEnabledImageView);
            var splitTextView = FindViewById<SmartScalableTextView>(Resource.Id.splitBillEnabledTextView);
            ViewStates splitBillState;
            int colorInt;
            string splitBillButtonText;
            // Enabled shows the cancel text, the visible icon and label, and the enabled colour.
            // Disabled shows the splitBill text, hides the icon and label, and uses the disabled
            // colour.
            if (this.ViewModel.GetSplitBill())
            {
                splitBillButtonText = LanguageUtils.LocalizedString("cancel");
                splitBillState = ViewStates.Visible;
                colorInt = ContextCompat.GetColor(this, Resource.Color.splitBillEnabledButtonTextColor);
            }
            else
            {
                splitBillButtonText = LanguageUtils.LocalizedString("splitBill");
                splitBillState = ViewStates.Gone;
                colorInt = ContextCompat.GetColor(this, Resource.Color.splitBillDisabledButtonTextColor);
            }
            
            var color = new Color(colorInt);
            var spannedSplitBillText = new SpannableString(splitBillButtonText.ToUpper());
            spannedSplitBillText.SetSpan(new UnderlineSpan(), 0, splitBillButtonText.Length, 0);
            button.SetText(spannedSplitBillText, TextView.BufferType.Spannable);
            button.SetTextColor(color);
            splitIconImageView.Visibility = splitBillState;
            splitTextView.Visibility = splitBillState;
        }

        public override void OnBackPressed()
        {
            // The backPressed flag makes any later press a no-op once navigation has started, and
            // a false result from onInterceptBackNavigation cancels the press. Navigation goes
            // through the view model, not the base implementation.
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }

            backPressed = true;
            ViewModel.GoBack();
        }

        public void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            // Pausing first stops further barcodes while this one is handled; nothing in this
            // method resumes the scanner.
            scannerManager.Pause();
            ViewModel.didScanBarcode(parameters);
        }

        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The scanner is removed on every pause, matching the new one created on every resume.
            DeInitializeScanner();
            GC.Collect();
        }


        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            // Only the reference is dropped here; the scanner itself was already removed in
            // OnPause.
            scannerManager = null;
            base.OnDestroy();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning is paused while the navigation drawer is open and resumed when it closes.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager.Resume(false);
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_go_to_checkout;
        }

        protected override void translateTextWidgets()
        {
            // Rebuilds the split-bill button text from localized strings whenever the texts are
            // translated.
            setSplitBill();
        }
    }
}
