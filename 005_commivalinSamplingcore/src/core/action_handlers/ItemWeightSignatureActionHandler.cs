/*
 * Looks up item weight signatures for a barcode and store, or the full list when no barcode is
 * given, and routes the result into the shared weight-signature inspector. Every successful
 * callback also clears the scanned cart. A linked-item warning fills the linked-item inspector and
 * sets the goToLinkedItemsScreen outcome. Error code 102 builds a placeholder header for the
 * scanned barcode and sets the showAddableCart outcome. Other warnings and errors go to the base
 * class. ExecuteAsync returns the outcome field that these paths set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class ItemWeightSignatureActionHandler : ActionHandlerBase, IItemWeightSignatureActionHandler
	{
		private SmartBarcode barcode;
		private long? storeId;
		private BarcodeEntryAction? entryMethod;
		private IWeightSignatureListModelInspector modelInspector;
		public void Initialize(SmartBarcode barcode, long? storeId, BarcodeEntryAction? entryMethod)
		{
			this.barcode = barcode;
			this.storeId = storeId;
			this.entryMethod = entryMethod;

			modelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
		    IItemWeightSignatureServiceAgent serviceAgent = SmartResolver.GetInstance<IItemWeightSignatureServiceAgent>();
		    serviceAgent.Initialize(barcode, storeId, callback, entryMethod);
		    await base.ExecuteAsync(serviceAgent);

		    return outcome;
		}
		
		private void callback(List<ItemWeightSignatureHeader> weightSignatures)
		{
			// A null barcode means a list request, so the whole result replaces weightSignatures;
			// otherwise only the first returned header becomes the scanned signature.
			if (barcode == null)
			{
				modelInspector.weightSignatures = weightSignatures;
			}
			else
			{
				modelInspector.scannedItemWeightSignature = weightSignatures[0];
			}

			// The item lookup succeeded, so any previously scanned cart is cleared.
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().scannedCart = null;

			this.generateOutcome();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.success;
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			// Linked-item warnings go to the linked-item inspector, with the warning's message and
			// description as the title and subtitle, instead of to the base warning handling.
			if (smartWarning is LinkedItemSmartWarning linkedItemSmartWarning)
			{
				var itemsModelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
				itemsModelInspector.Items = linkedItemSmartWarning.items;
				itemsModelInspector.Title = smartWarning.message;
				itemsModelInspector.Subtitle = smartWarning.description;
				outcome = ActionHandlerOutcome.goToLinkedItemsScreen;
			}
			else
			{
				base.ReportWarning(smartWarning);
			}
		}

		protected override void ReportError(SmartException smartException)
		{
			if (smartException.code == 102)
			{
				// Builds a placeholder with zero average weight and zero samples; its null id
				// makes the scanned-signature setter keep the description null.
				ItemWeightSignatureHeader unregisteredItemWeightSignature = new ItemWeightSignatureHeader();
				unregisteredItemWeightSignature.avgWeight = 0.0;
				unregisteredItemWeightSignature.barcode = barcode;
				unregisteredItemWeightSignature.description = null;
				unregisteredItemWeightSignature.validSamplesCount = 0;
				
				// The raw barcode text is kept as the unattached sample barcode so the next step
				// can use the unregistered code.
				modelInspector.unattachedSampleBarcode = barcode.Data;
				modelInspector.scannedItemWeightSignature = unregisteredItemWeightSignature;
				
				outcome = ActionHandlerOutcome.showAddableCart;
			}
			else
			{
				base.ReportError(smartException);
			}
		}
	}
}
