/*
 * Android screen that shows scan instructions and reads a cart barcode through a scanner attached
 * to a layout, then passes the scanned code to the view model. The scanner is created and attached
 * in OnResume and removed in OnPause, so it exists only while the screen is in the foreground. It
 * is paused while the navigation drawer is open or after a scan, and resumed when the drawer
 * closes.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "AdminScanCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminScanCartView : MenuableActivity<AdminScanCartViewModel>
    {
        IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            overrideFonts(false);

            var scanInstructionImageView = FindViewById<ImageView>(Resource.Id.scanInstructionImage);
            var drawableName = ViewModel.getInstructionDrawableName();
            if (!String.IsNullOrEmpty(drawableName))
            {
                // Resolves the drawable name from the view model to a resource id at runtime, so
                // the instruction image can vary without a compile-time reference.
                int drawableId = Resources.GetIdentifier(drawableName, "drawable", PackageName);
                scanInstructionImageView.SetImageResource(drawableId);
            }
            var scanInstructionPlaceholderTextView = FindViewById<SmartPlaceHolderTextView>(Resource.Id.scanCartTextView);
            scanInstructionPlaceholderTextView.PlaceHolderKey = ViewModel.getScanInstructionCartType();

        }
        void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            var scanLayout = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            // Restricts scanning to the cart barcode types and places the scanner view inside the
            // scan area layout.
            scannerManager.Initialize(barcodeTypes.getCart(), scanLayout, ViewModel.shouldRemoveCheckDigitAfterScan(), false);
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
        }

        void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            // Pausing first stops further scan events while the view model handles this barcode;
            // scanning resumes when the drawer closes or on the next OnResume.
            scannerManager.Pause();
            ViewModel.DidScanCart(parameters.barcode);
        }
        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnBackPressed()
        {
            // The backPressed flag keeps GoOrders to a single call, and base.OnBackPressed is
            // never called, so the default back behaviour does not run.
            if (!backPressed && onInterceptBackNavigation())
            {
                backPressed = true;
                ViewModel.GoOrders();
            }
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager.Resume(false);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Rebuilt on every resume because OnPause removes the scanner.
            InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
            // Forces a full garbage collection right after the scanner is removed.
            System.GC.Collect();
        }
        protected override int getContentView()
        {
            return Resource.Layout.view_admin_scan_cart;
        }
    }
}
