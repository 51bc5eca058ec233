/*
 * Drives the admin rescan screen, where an order's items are checked again by barcode. The scanner
 * is built and attached in OnResume and removed in OnPause, so it exists only while the activity
 * is in the foreground. Each scan goes to the view model, and then the counter is recomputed from
 * the order's items. The counter also sets startedToScan, which decides whether back navigation
 * asks for confirmation. The scanner is paused whenever the rescan is complete, the drawer is
 * open, or the confirmation popup is showing.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Commands;
using Shared;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "Admin Order View", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminOrderView : MenuableActivity<AdminOrderRescanViewModel>
    {
        /// <summary>
        /// Created in InitializeScanner and released in DeInitializeScanner, so it is only usable
        /// between OnResume and OnPause.
        /// </summary>
        private IAndroidScannerManager scannerManager;
        /// <summary>
        /// Set to true once any item has a verification quantity above zero, and cleared by goBack.
        /// </summary>
        private bool startedToScan;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            overrideFonts(false);
            setNavBar();
        }

        private void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            IBarcodeTypes barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout scanArea = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            // The scanner is told whether the view model wants the check digit removed from
            // scanned barcodes.
            scannerManager.Initialize(barcodeTypes.getItems(), scanArea, ViewModel.shouldRemoveCheckDigitAfterScan(), false);
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
            // The callback's argument is not read; after a manual entry the scanner is paused only
            // if the rescan is now complete.
            scannerManager.AddManualBarcodeButton(FindViewById<RelativeLayout>(Resource.Id.recyclerViewRelatvieLayout), null, didConfirm =>
            {
                if (ViewModel.IsRescanCompleted())
                {
                    scannerManager.Pause();
                }
            });

            // This covers resuming on an order that was already fully rescanned, so scanning does
            // not restart.
            if (ViewModel.IsRescanCompleted())
            {
                scannerManager.Pause();
            }
        }

        private void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        public override void OnBackPressed()
        {
            // A back press is ignored if one is already in progress or if the base interception
            // check returns false.
            if (base.backPressed || !onInterceptBackNavigation())
            {
                return;
            }

            // Leaving is only confirmed when a rescan has started and is unfinished; otherwise the
            // screen closes at once.
            if (ViewModel.IsRescanCompleted() || !startedToScan)
            {
                goBack();
                return;
            }

            // The scanner is paused so no scan arrives while the popup is open; cancelling resumes
            // it in the popup callback.
            scannerManager.Pause();
            ShowGoBackMessage.Execute();
        }

        /// <summary>
        /// Each read builds a new command.
        /// </summary>
        public IMvxCommand ShowGoBackMessage
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SmartPopup.Instance.Confirm(new AdminGoBackSmartException(), null, confirm =>
                    {
                        if (confirm)
                        {
                            goBack();
                            return;
                        }
                        scannerManager.Resume(false);
                    });
                });
            }
        }

        private void goBack()
        {
            startedToScan = false;
            // Setting backPressed makes OnBackPressed ignore any further presses while the
            // navigation completes.
            base.backPressed = true;
            ViewModel.GoBack();
        }

        /// <summary>
        /// Sums adminVerificationQuantity over every item. For example, quantities 2, 0 and 1 give
        /// 3, and with ItemsCount 5 the label reads "3/5".
        /// </summary>
        private void setScannedItemsNumber()
        {
            int scannedItems = 0;
            foreach (ScannedItem item in ViewModel.GetSmartOrder().items)
            {
                scannedItems += item.adminVerificationQuantity;
            }

            if (scannedItems > 0)
            {
                startedToScan = true;
            }

            setNumberOfItemsText(scannedItems);
        }

        private void setNumberOfItemsText(int scannedItems)
        {
            TextView numberOfItemsScanned = FindViewById<TextView>(Resource.Id.numberOfItemsScanned);
            // The label is set on the UI thread because this runs from the scan callback as well
            // as from OnResume.
            RunOnUiThread(() =>
            {
                numberOfItemsScanned.Text = scannedItems.ToString() + "/" + ViewModel.ItemsCount.ToString();
            });

            // When the total reaches ItemsCount, the scanner is paused so no more barcodes are
            // taken.
            if (scannedItems == ViewModel.ItemsCount)
            {
                scannerManager.Pause();
            }
        }

        public void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            // The scanner is paused before the view model handles the barcode, so a second scan
            // cannot arrive mid-update.
            scannerManager.Pause();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetLastScannedBarcode(parameters.barcode);
            ViewModel.handleItemScanned(parameters.barcode);

            if (ViewModel.IsRescanCompleted())
            {
                scannerManager.Pause();
            }

            setScannedItemsNumber();
        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            // Closing the drawer resumes scanning only while items remain to be verified.
            if (ViewModel.IsRescanCompleted())
            {
                scannerManager.Pause();
                return;
            }
            scannerManager.Resume(false);
        }

        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();
            setScannedItemsNumber();
        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
            System.GC.Collect();
        }

        protected override void translateTextWidgets()
        {
            BindableGroupRecyclerViewAdmin listView = FindViewById<BindableGroupRecyclerViewAdmin>(Resource.Id.lvItemsList);
            if (listView != null)
            {
                // Rebinding every row makes the list show the retranslated text.
                listView.GetAdapter()?.NotifyDataSetChanged();
            }
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_main_activity_admin;
        }
    }
}
