/*
 * Removes one or more barcodes from an order through a resolved service agent. On success the
 * returned order becomes the current one and the outcome is Success. A network failure is handled
 * offline: a single barcode is stored as a negative-quantity offline item, and the outcome is
 * always Offline. Initialize must run before ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
using Shared;
using MivaLin.ServiceAgent;
using System.Collections.Generic;

namespace Shared
{
	public class RemoveMultipleItemsActionHandler : ChangeOrderActionHandler, IRemoveMultipleItemsActionHandler
	{
		private long orderId;
        private List<BarcodeParameters> barcodeParameters;
		/// <summary>
		/// Forwarded unchanged to the service agent.
		/// </summary>
		private bool removeAll;


        public void Initialize(long orderId, List<BarcodeParameters> barcodeParameters, bool removeAll, Action<ActionHandlerOutcome> warningCallback)
		{
			this.orderId = orderId;
			this.barcodeParameters = barcodeParameters;
			this.removeAll = removeAll;
            this.warningCallback = warningCallback;

		}

		public  async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IRemoveMultipleItemsServiceAgent serviceAgent = SmartResolver.GetInstance<IRemoveMultipleItemsServiceAgent>();
            serviceAgent.Initialize (this.orderId, this.barcodeParameters, this.removeAll, this.successCallback);

			await this.ExecuteAsync (serviceAgent);
			return outcome;
		}

		/// <summary>
		/// The base runs first, then the order is stored, and only then is Success set.
		/// </summary>
		protected override void successCallback(SmartOrder order, Shopper shopper){
			base.successCallback (order, shopper);
			SmartResolver.GetInstance<ITransactionLifecycleManager> ().SetSmartOrder (order);
			generateOutcome ();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.Success;
		}

		/// <summary>
		/// Network failures skip the base handling and become an offline request.
		/// </summary>
		protected override void handleNetworkException(SmartException smartException)
		{
			handleOfflineRequest();
		}

		private void handleOfflineRequest()
		{
            // Only single removes are saved offline
            if (this.barcodeParameters.Count == 1)
            {
                BarcodeParameters theBarcode = this.barcodeParameters [0];
                SmartBarcode barcode = theBarcode.barcode;
                // A removal is stored as a negative quantity, so removing 2 records -2.
                int quantity = theBarcode.quantity * -1;
                OfflineItemHandler offlineItemHandler = new OfflineItemHandler ();
                ScannedItem offlineScannedItem = offlineItemHandler.generateOfflineScannedItem (barcode, quantity, Shared.BarcodeEntryAction.SCANNED);
                // Nothing is stored when the generated item has no barcode or its data is the
                // empty string.
                if (offlineScannedItem.scannedBarcode != null && offlineScannedItem.scannedBarcode.Data != "") {
                    offlineItemHandler.addOrUpdateOfflineItemInActiveOrder (offlineScannedItem, quantity);
                    offlineItemHandler.removeItemFromActiveOrderListIfNeccessary ();
                }
            }
			// Offline is set even when several barcodes were given and nothing was stored.
			this.outcome = ActionHandlerOutcome.Offline;
		}
	}
}
