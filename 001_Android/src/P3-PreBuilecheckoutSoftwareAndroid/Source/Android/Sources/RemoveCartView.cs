/*
 * Shows a portrait screen for removing a cart, where the user scans a cart barcode and the view
 * model handles the scan. The scanner is set up in OnResume and removed in OnPause, so it only
 * runs while the screen is in front. It is paused while the side drawer is open and resumed when
 * the drawer closes. The label text follows the view model's cart type key through a binding.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "RemoveCartView",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RemoveCartView : MenuableActivity<RemoveCartViewModel>
    {

        IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            setNavBar();
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.navBarLayout));

            SmartButton cancel = FindViewById<SmartButton>(Resource.Id.cancelButton);
            bool isLocalizedStringLTR;
            // The RTL background is applied only when the localized "isLtr" value cannot be parsed
            // as a boolean; a value that parses, true or false, keeps the layout's default
            // background.
            if (!bool.TryParse(LanguageUtils.LocalizedString("isLtr"), out isLocalizedStringLTR))
            {
                cancel.SetBackgroundResource(Resource.Drawable.button_multicart_cancel_background_RTL);
            }
            // Cancel goes through OnBackPressed, so it gets the same once-only guard as the
            // hardware back key.
            this.safeClickImposer.Impose(cancel, () => OnBackPressed());
            FontsManager.Instance.overrideFont(cancel, true);

            SmartPlaceHolderTextView removeCartTextView = FindViewById<SmartPlaceHolderTextView>(Resource.Id.removeCartTextView);
            // Whenever the view model's cartTypeKey changes, the bound placeholder key and so the
            // shown text change with it.
            this.CreateBinding(removeCartTextView).For(tv => tv.PlaceHolderKey).To(vm => vm.cartTypeKey).Apply();

        }

        protected override void setNavBar()
        {
            base.setNavBar();

            RelativeLayout backBtnLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
            // The navigation bar's back area calls ViewModel.GoBack directly and does not pass
            // through the backPressed guard in OnBackPressed.
            safeClickImposer.Impose(backBtnLayout, ViewModel.GoBack);

            RemoveTotals();

            TextView titleNavBarTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            titleNavBarTextView.Visibility = ViewStates.Gone;

            SmartScalableTextView doneTextView = FindViewById<SmartScalableTextView>(Resource.Id.doneTextView);
            doneTextView.Key = "close";

            View viewSep = FindViewById<View>(Resource.Id.separatorMenu);

            View backSeparator = FindViewById<View>(Resource.Id.separatorBack);


            viewSep.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            backSeparator.Visibility = topNavBarView.GetBackSeparatorViewStates();
        }

        private void InitializeScanner()
        {
            this.scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            IBarcodeTypes barcode = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout scanArea = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            // The scanner is limited to cart barcode types and the scan area view, and the view
            // model decides whether the check digit is removed after a scan.
            scannerManager.Initialize(barcode.getCart(), scanArea, ViewModel.shouldRemoveCheckDigitAfterScan());
            scannerManager.AttachOnScannedEvent(ViewModel.DidScanBarcode);
        }

        private void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        public override void OnBackPressed()
        {
            // The backPressed flag lets only the first back request navigate, and a false result
            // from onInterceptBackNavigation cancels it.
            if (base.backPressed || !onInterceptBackNavigation()) { return; }
            base.backPressed = true;
            ViewModel.GoBack();
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // This undoes InitializeScanner, which runs again on the next OnResume.
            this.DeInitializeScanner();
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            this.scannerManager = null;
            base.OnDestroy();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // This needs the scanner manager that OnResume assigned.
            this.scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            this.scannerManager.Resume();
        }

        protected override int getContentView()
        {
            // The base activity inflates this layout, and the FindViewById calls above look up
            // their views in it.
            return Resource.Layout.view_remove_cart;
        }


    }



}
