/*
 * Puts an Android camera scanner view inside a layout supplied by the caller, and adds overlays on
 * top of it: a manual barcode button, a scan animation, an offline indicator and an admin
 * indicator. Initialize asks the scanner for its view through a callback. That callback clears the
 * previous overlays, stores the new view, and then either shows a placeholder and retries after
 * three seconds or hands off to the base initialization. The scannerView and scannerContainer
 * fields are shared by every method. Most methods do nothing while these fields are null, so they
 * only take effect after Initialize's callback has run and before Remove clears them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk.Controllers;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core.sdk
{
	public class ScannerManager : ScannerManagerBase, IAndroidScannerManager
	{
		private IManualBarcodeButton manualBarcodeButton;
		private ScannerViewAssociator scannerViewAssociator;
		private ScannerInitializingViewAssociator scannerInitializingViewAssociator;
		private OfflineIndicatorGenerator offlineIndicatorAssociator;
		private RelativeLayout scannerView;
		private RelativeLayout scannerContainer;
		private ScanAnimation scanAnimation;

		public ScannerManager(IScanner scanner) : base(scanner)
		{
		}

		/// <summary>
		/// Must be called when the Scanner is ready to be initialized (when the activity is showed to the user).
		/// Creates a new SmartCam View and associate it to the view that is being passed on parameter
		/// </summary>
		/// <param name="barcodeTypes">The type of barcode that will be read.</param>
		/// <param name="scanLayout">The layout that holds the camera view.</param>
		/// <param name="shouldRemoveCheckDigit"> Defines if the checkdigit will be removed from the final barcode </param>
		/// <param name="delayScanner">Defines if the initialization may be delayed when the scanner requires it.</param>
		public void Initialize(List<BarcodeType> barcodeTypes, RelativeLayout scanLayout, bool shouldRemoveCheckDigit, bool delayScanner = false)
        {
			// This is stored before the callback runs so that the delayed retry can tell whether a
			// later Initialize or Remove has replaced or cleared the container.
			scannerContainer = scanLayout;

            scanner.GetScannerView(obj =>
            {
				// This drops the animation from the previous association so that two copies are
				// not stacked once a new one is created.
				if (scanAnimation != null)
				{
					(scanAnimation.Parent as ViewGroup).RemoveView(scanAnimation);
					scanAnimation = null;
				}

				if (manualBarcodeButton != null)
				{
					// If the button sat on the old scanner view, it is re-attached to the new
					// view; otherwise it goes back to the parent it already had.
					ViewGroup parent = (manualBarcodeButton as View).Parent as ViewGroup;
					if ((manualBarcodeButton as View).Parent.Equals(scannerView))
					{
						parent = obj as RelativeLayout;
					}

					manualBarcodeButton.Remove();
					scannerViewAssociator.AssociateManualBarcodeButton(manualBarcodeButton as View, parent);
				}

				scannerView = obj as RelativeLayout;
                if (delayScanner && scanner.shouldDelay())
                {
					SetupInitializationView();

                    // The continuation runs on a pool thread, so Post moves the retry back onto
                    // the UI thread that owns scanLayout.
                    Task.Delay(TimeSpan.FromSeconds(3))
						.ContinueWith(_ =>
                        {
                            scanLayout?.Post(() =>
							{
								scannerInitializingViewAssociator?.Remove();

                                // The retry is dropped if the container changed in the meantime.
                                // It omits delayScanner, which defaults to false, so the second
                                // pass goes straight to base.Initialize.
                                if (scannerContainer == scanLayout)
								{
									Initialize(barcodeTypes, scanLayout, shouldRemoveCheckDigit);
								}
							});
                        });

                }
                else
                {
					base.Initialize(barcodeTypes, shouldRemoveCheckDigit);
                }
            });
        }

        public override void Remove()
        {
            base.Remove();
			scannerInitializingViewAssociator?.Remove();
			manualBarcodeButton?.Remove();
			manualBarcodeButton = null;
			scannerView = null;
			scannerContainer = null;
			offlineIndicatorAssociator?.remove();
			scannerViewAssociator?.remove();
			scanAnimation = null;
		}

		public override void AddManualBarcodeButton(DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null)
		{
			AddManualBarcodeButton(null, departmentItemActions, onDismissCompletion);
		}

		public void AddManualBarcodeButton(ViewGroup parent, DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null)
        {
            // A scanner view, when one exists, takes precedence over the parent the caller passed
            // in; if neither exists, no button is added.
            if (scannerView != null)
            {
                parent = scannerView;
            }

            if (parent == null)
            {
                return;
            }

            initializeManualBarcodeButton(departmentItemActions, onDismissCompletion);
			scannerViewAssociator.AssociateManualBarcodeButton(manualBarcodeButton as View, parent);
		}

		private void initializeManualBarcodeButton(DepartmentItemAction departmentItemActions, Action<bool> onDismissCompletion)
		{
			// Opening the button pauses reading. Dismissing it resumes reading and forwards
			// whether the user confirmed. A typed code is raised as a keyed barcode event.
			manualBarcodeButton = SmartResolver.GetInstance<IManualBarcodeButton>();
			manualBarcodeButton.Initialize(
				() => { ShouldRead(false); },
				didConfirm => 
				{
					ShouldRead(true);
					onDismissCompletion?.Invoke(didConfirm);
                },
				bacode => { InvokeOnKeydBarcodeEvent(bacode); },
				departmentItemActions
			);
		}

		protected override void associateScannerView()
		{
			if (scannerViewAssociator == null)
			{
				scannerViewAssociator = new ScannerViewAssociator();
			}

			// A fresh indicator and animation are created only when a scanner view exists;
			// otherwise Associate receives whatever the fields already hold.
			if (scannerView != null)
			{
				offlineIndicatorAssociator = new OfflineIndicatorGenerator();
				scanAnimation = new ScanAnimation(null);
			}
			// The overlays are detached from the current view first so that associating again does
			// not leave duplicates behind.
			disassociateScannerView();
			scannerViewAssociator.Associate(scannerView, scannerContainer, scanAnimation, offlineIndicatorAssociator);
		}

		private void disassociateScannerView()
		{
			if (scannerView == null)
			{
				return;
			}

			if (scannerViewAssociator == null)
			{
				scannerViewAssociator = new ScannerViewAssociator();
			}
			scannerViewAssociator.Disassociate(scannerView);
		}

		public override void SetOfflineModeToScannerView()
		{
			scanAnimation?.SetBackgroundStrokeToOffline();
			offlineIndicatorAssociator?.show();
		}

		public override void SetOnlineModeToScannerView()
		{
			scanAnimation?.SetBackgroundStrokeToNormal();
			offlineIndicatorAssociator?.hide();
		}

		public override void AddAdminIndicator()
		{
			if (scannerView == null || scannerContainer == null)
            {
				return;
            }

			scannerViewAssociator?.AssociateAdminIndicator(scannerView);
		}

		protected override void showScanAnimation()
		{
			scanAnimation?.Show();
		}

		protected override void hideScanAnimation()
		{
			scanAnimation?.Hide();
		}

        protected override void AskCameraPermissionIfNeeded()
        {
            // Camera permission is requested only once a scanner view has been obtained.
            if (scannerView == null)
            {
                return;

            }

            SmartResolver.GetInstance<IPermissionManager>().AskPermissionIfNeeded();
        }

		private void SetupInitializationView()
        {
			if (scannerInitializingViewAssociator == null)
			{
				scannerInitializingViewAssociator = new ScannerInitializingViewAssociator();
			}

			// The placeholder is shown in the container while the delayed initialization is
			// waiting.
			scannerInitializingViewAssociator.SetupInitializationView(scannerContainer);
        }
    }
}
