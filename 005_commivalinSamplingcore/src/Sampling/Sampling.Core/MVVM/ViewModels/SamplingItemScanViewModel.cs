/*
 * Runs a sampling scan screen. On start it sets up the weight-signature list model if it is not
 * already set up, then loads historical weight signatures for the current operator and selected
 * store. A scanned barcode pauses the scanner and is classified by a data-pattern handler, then
 * sent to either a cart lookup or a weight-signature lookup; the completion callbacks for the
 * historical load, the cart lookup and the weight-signature lookup each resume the scanner.
 * Choosing a sample or cart, or going back, cancels a historical load still held in the shared
 * handler field, then navigates.
 */
namespace com.mivalin.Sampling.core
{
	using com.mivalin.devices.api;
	using Shared;
	using Shared.MivaLin.Tools;
	using System;
	using System.Collections.Generic;

	public class SamplingItemScanViewModel : AdminMenuViewModel
	{
		private IScannerManager scannerManager;
		public IWeightSignatureListModelInspector weightSignatureListModelInspector { get; private set; }
		IHistoricalWeightSignaturesActionHandler getHistoricalWeightSignaturesActionHandler;

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			scannerManager = SmartResolver.GetInstance<IScannerManager>();
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
		}

		public override void OnViewStart()
		{
			base.OnViewStart();
			// Silent is true only when the model was already initialized, so a repeat start
			// reloads history without the loading indicator (ExecuteActionHandlerAsync gets
			// !silent) and tells the handler it runs silently.
			bool silent = false;
			if (!weightSignatureListModelInspector.IsInitialized())
				weightSignatureListModelInspector.Initialize();
			else
				silent = true;
			executeGetHistoricalWeightSignaturesActionHandler(silent);
		}

		public void OnScanBarcode(SmartBarcode barcode, BarcodeEntryAction entryMethod)
		{
			// Pausing stops new scans from arriving while this barcode is classified and looked
			// up.
			scannerManager.Pause();

			executeDataPatternActionHandler(barcode, (scannedBarcode, dataPatternType) =>
			{
				// Cart barcodes go to the cart lookup; every other pattern type is treated as an
				// item barcode.
				if (dataPatternType == DataPatternType.CART)
				{
					executeGetCartActionHandler(barcode);
				}
				else
				{
					executeGetWeightSignaturesActionHandler(barcode, entryMethod);
				}
			});
		}

		public void sampleChosen(int position)
		{
			getHistoricalWeightSignaturesActionHandler?.Cancel();
			ItemWeightSignatureHeader weightSignature;
			// Position -1 picks the signature of the item just scanned instead of an entry in the
			// historical list.
			if (position == -1)
				weightSignature = weightSignatureListModelInspector.scannedItemWeightSignature;
			else
				weightSignature = weightSignatureListModelInspector.weightSignatures[position];
			weightSignatureListModelInspector.chosenItemWeightSignature = weightSignature;
			SmartResolver.GetInstance<ISamplingItemScanNavigator>().NavigateForeward();
		}

		public void cartChosen()
		{
			getHistoricalWeightSignaturesActionHandler?.Cancel();
			SmartResolver.GetInstance<ISamplingItemScanNavigator>().NavigateForeward();
		}

		public string getTitle()
		{
			return "sampling";
		}

		public string getStoreName()
		{
			var storeModel = SmartResolver.GetInstance<Shared.IStoreSelectionModelInspector>();
			return storeModel?.selectedStoreName;
		}

		private void executeGetHistoricalWeightSignaturesActionHandler(bool silent)
		{
			// The handler is kept in a field so that choosing a sample or cart, or going back, can
			// cancel the load while it runs; the completion callback clears it.
			getHistoricalWeightSignaturesActionHandler = SmartResolver.GetInstance<IHistoricalWeightSignaturesActionHandler>();
			var selectedStoreId = SmartResolver.GetInstance<IStoreSelectionModelInspector>().selectedStoreId;
			var currentOperatorId = GetUserLifecycleManager().GetOpertorId().Value;
			getHistoricalWeightSignaturesActionHandler.initialize(currentOperatorId, selectedStoreId, silent);
			ExecuteActionHandlerAsync(getHistoricalWeightSignaturesActionHandler, !silent, outcome =>
			{
				getHistoricalWeightSignaturesActionHandler = null;
				scannerManager.Resume(false);
			});
		}

		private void executeGetWeightSignaturesActionHandler(SmartBarcode barcode, BarcodeEntryAction? entryMethod)
		{
			IItemWeightSignatureActionHandler weightSignatureActionHandler = SmartResolver.GetInstance<IItemWeightSignatureActionHandler>();
			long selectedStoreId = SmartResolver.GetInstance<IStoreSelectionModelInspector>().selectedStoreId;
			weightSignatureActionHandler.Initialize(barcode, selectedStoreId, entryMethod);
			ExecuteActionHandlerAsync(weightSignatureActionHandler, true, outcome =>
			{
				// When several items match, a popup lists linked items; an out-of-range index is
				// ignored, otherwise that item's barcode is looked up again through this same
				// method as a scanned UPC-A code.
				if (outcome == ActionHandlerOutcome.MULTIPLE_ITEMS_MATCH_FOUND_WEIGHT)
				{
					Action<int> showLinkedItem = (index) =>
					{
						ILinkedItemModelInspector modelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
						if (index < 0 || (index >= modelInspector.Items.Count))
							return;
						executeGetWeightSignaturesActionHandler(new SmartBarcode(modelInspector.Items[index].barcode, BarcodeType.UPC_A), BarcodeEntryAction.SCANNED);
					};
					SmartPopup.Instance.ShowLinkedItemPopup(showLinkedItem);
				}
				// This runs for every outcome, so the scanner is resumed before the user picks
				// from the popup.
				scannerManager.Resume(true);
			});
		}

		public void OnScannerInitialized()
		{
			// Pauses only while loading, so a scanner that finishes starting up during a load
			// stays paused until a completion callback resumes it.
			if (!IsLoading)
				return;
			scannerManager.Pause();
		}

		private void executeGetCartActionHandler(SmartBarcode barcode)
		{
			IGetCartActionHandler getCartActionHandler = SmartResolver.GetInstance<IGetCartActionHandler>();
			getCartActionHandler.Initialize(barcode);
			ExecuteActionHandlerAsync(getCartActionHandler, true, outcome => scannerManager.Resume(true));
		}

		public void OnBackPressed()
		{
			getHistoricalWeightSignaturesActionHandler?.Cancel();
			SmartResolver.GetInstance<ISamplingItemScanNavigator>().NavigateBack();
		}

		public override List<MenuComponent> getMenuComponents()
		{
			// The sampling admin entry is added after the inherited admin components.
			List<MenuComponent> components = adminComponents;
			components.Add(MenuComponent.SAMPLING_SAMPLE_ADMIN);
			return components;
		}
	}
}
