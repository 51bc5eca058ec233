/*
 * Activity for scanning several carts. OnCreate finds the views, hands itself and the view model
 * to the carts list, wires the buttons to view model actions and binds text and visibility to view
 * model properties. A barcode scanner is created on each resume and removed on each pause, and is
 * paused while the navigation drawer is open. Its scans go to the view model's DidScanBarcode.
 * Through BindCartsList and bindDidScanCart, the view model's cart collection and its has-carts
 * flag are bound to the given sources.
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
    [Activity(Label = "ScanMultipleCartsView",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ScanMultipleCartsView : MenuableActivity<ScanMultipleCartsViewModel>, IMultipleCartListBinder
    {
        IAndroidScannerManager scannerManager;

        private MultipleCartsRecyclerView cartsRecycler;
        private RelativeLayout backBtnLayout;
        private CustomLinearLayout buttonsLayout;
        private SmartPlaceHolderTextView removeCartButton;
        private SmartButton removeAllCArtsButton;
        private SmartButton doneButton;
        private SmartPlaceHolderTextView scanCartsTextView;
        private bool isEditMode;

        /// <summary>
        /// Bound one-way from the view model (see OnCreate), so the setter shows or hides the
        /// button row as ShowNavigationButtons changes.
        /// </summary>
        public bool ShowNavigationButtons
        {
            get
            {
                return  ViewModel.ShowNavigationButtons;
            }
            set
            {
                buttonsLayout.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// The binding source is the view model's hide flag, so the setter treats true as hide and
        /// sets Gone.
        /// </summary>
        public bool removeAllCartsButtonVisibility
        {
            get
            {
                return !ViewModel.shouldHideRemoveaAllCartsbutton;
            }
            set
            {
                removeAllCArtsButton.Visibility = value ? ViewStates.Gone : ViewStates.Visible;

            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Views must be looked up before the recycler initialisation, the font overrides and
            // the bindings below, since all of them use these fields.
            setNavBar();
            setupViews();
            cartsRecycler.Initilize(this, ViewModel);
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.navBarLayout));
            FontsManager.Instance.overrideFonts(new List<View> { removeAllCArtsButton , removeCartButton , doneButton},true);
            setupOnclick();
            // The text key is set first, and the binding then supplies the cart type placeholder
            // from cartTypeKey.
            this.scanCartsTextView.Key = ViewModel.getScanInstructionText();
            this.CreateBinding(scanCartsTextView).For(tv => tv.PlaceHolderKey).To(vm => vm.cartTypeKey).Apply();
            // This sets isEditMode, so it must run before the check below that decides whether the
            // remove-all visibility binding is created.
            setupUIforEditMode();
            this.CreateBinding(removeCartButton).For(b => b.PlaceHolderKey).To(vm => vm.cartTypeKey).Apply();
            this.CreateBinding(this).For(v => v.ShowNavigationButtons).To(vm => vm.ShowNavigationButtons).Apply();
            if (isEditMode) {
                this.CreateBinding(this).For(b => b.removeAllCartsButtonVisibility).To(vm => vm.shouldHideRemoveaAllCartsbutton).Apply();
            }
        }

        private void setupUIforEditMode()
        {
            isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
            // In edit mode, the single remove and done buttons are hidden, and remove-all is shown
            // unless the view model hides it. Outside edit mode, remove-all is always hidden.
            if (isEditMode)
            {
                removeCartButton.Visibility = ViewStates.Gone;
                doneButton.Visibility = ViewStates.Gone;
                if (!ViewModel.shouldHideRemoveaAllCartsbutton)
                {
                    removeAllCArtsButton.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                removeAllCArtsButton.Visibility = ViewStates.Gone;
            }
        }

        private void setupViews()
        {
            cartsRecycler = FindViewById<MultipleCartsRecyclerView>(Resource.Id.cartsRecyclerView);
            buttonsLayout = FindViewById<CustomLinearLayout>(Resource.Id.buttonsLayout);
            removeCartButton = FindViewById<SmartPlaceHolderTextView>(Resource.Id.removeCartButton);
            removeAllCArtsButton = FindViewById<SmartButton>(Resource.Id.removeAllCartsButton);
            doneButton = FindViewById<SmartButton>(Resource.Id.doneButton);
            scanCartsTextView  = FindViewById<SmartPlaceHolderTextView>(Resource.Id.scanCartsTextView);
        }

        private void setupOnclick()
        {
            safeClickImposer.Impose(removeCartButton, ViewModel.GoRemoveCart);
            safeClickImposer.Impose(removeAllCArtsButton, ViewModel.removeAllCarts);
            safeClickImposer.Impose(doneButton, ViewModel.moveForeward);
        }

        private void InitializeScanner()
        {
            this.scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            IBarcodeTypes barcode = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout scanArea = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            // The scanner gets the cart barcode types, the scan area view and whether to strip the
            // check digit after a scan.
            scannerManager.Initialize(barcode.getCart(), scanArea, ViewModel.shouldRemoveCheckDigitAfterScan());
            scannerManager.AttachOnScannedEvent(ViewModel.DidScanBarcode);
        }

        private void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        public override void OnBackPressed()
        {
            // backPressed blocks repeat presses while navigation is under way. It is cleared again
            // when GoBack returns false, so a later press can retry.
            if (base.backPressed || !onInterceptBackNavigation()) { return; }
            base.backPressed = true;
            if (!ViewModel.GoBack())
            {
                base.backPressed = false;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Creating the scanner here and removing it in OnPause keeps it active only while the
            // screen is in the foreground.
            this.InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.DeInitializeScanner();
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            // Bindings are cleared before the base class tears down the activity.
            this.ClearAllBindings();
            this.scannerManager = null;
            base.OnDestroy();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // While the screen stays resumed, the drawer only pauses the scanner, and closing the
            // drawer resumes it.
            this.scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            this.scannerManager.Resume();
        }

        public void BindCartsList(IMultipleCartsListSource source)
        {
            // Binds the source's Carts to the view model's cart collection, so list changes reach
            // the view.
            this.CreateBinding(source).For(s => s.Carts).To(vm => vm.multipleCartsModelInspector.Carts).Apply();
        }

        public void bindDidScanCart(IMultipleCartListSize multipleCartsRecyclerView)
        {
            this.CreateBinding(multipleCartsRecyclerView).For(s => s.HasCarts).To(vm => vm.multipleCartsModelInspector.HasCarts).Apply();
        }
        /// <summary>
        /// The base activity uses this layout id to set the content view.
        /// </summary>
        protected override int getContentView()
        {
            return Resource.Layout.view_scan_multiple_carts;
        }

    }
}
