/*
 * Deletes a scanned bundle from the active order through a delete-bundle service agent, with an
 * offline fallback when the request fails with a network exception. Initialize must run first,
 * because ExecuteAsync reads the stored bundle. The agent is given successCallback, and
 * handleNetworkException overrides the base hook. Both set the outcome field that ExecuteAsync
 * returns once the base execution has been awaited.
 */
using MivaLin.ServiceAgent;
using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;

namespace Shared
{
    public class DeleteBundleActionHandler : ChangeOrderActionHandler, IDeleteBundleActionHandler
    {
        private BundledScannedItem bundle;

        // IDeleteBundleActionHandler
        public void Initialize(BundledScannedItem bundle, Action<ActionHandlerOutcome> callback)
        {
            // Stored here because both ExecuteAsync and the offline path read it; warningCallback
            // is an inherited field.
            this.bundle = bundle;
            warningCallback = callback;
        }

        //IActionHandlerBase
        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IDeleteBundleServiceAgent deleteBundleServiceAgent = SmartResolver.GetInstance<IDeleteBundleServiceAgent>();
            // Passes this handler's successCallback override, so a successful delete updates the
            // active order and sets the outcome.
            deleteBundleServiceAgent.initialize(this.bundle.bundleId, this.successCallback);
            await base.ExecuteAsync(deleteBundleServiceAgent);
            // Returns the outcome set during the awaited execution, Success or Offline; if neither
            // path ran, it is the inherited field's current value.
            return this.outcome;
        }

        //ChangeOrderActionHandler

        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            // The order from the response becomes the active order before the outcome is marked
            // Success.
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        //ActionHandlerBase
        protected override void handleNetworkException(SmartException smartException)
        {
            handleOfflineRequest();
        }


        private void handleOfflineRequest()
        {
            // Extract barcode, quantity and action attributes from bundle
            SmartBarcode barcode = bundle.scannedBarcode;
            // Negated so the offline entry records a removal: a bundle with quantity 2 is passed
            // on as -2.
            int quantity = bundle.quantity * -1;
            BarcodeEntryAction action = BarcodeEntryAction.SCANNED;

            OfflineItemHandler offlineHandler = new OfflineItemHandler();

            ScannedItem offlineScannedItem = offlineHandler.generateOfflineScannedItem(barcode, quantity, action);

            // The active order is changed only when the generated item carries non-empty barcode
            // data; the outcome is Offline either way.
            if (offlineScannedItem.scannedBarcode != null
                && offlineScannedItem.scannedBarcode.Data != ""
                )
            {
                offlineHandler.addOrUpdateOfflineItemInActiveOrder(offlineScannedItem, quantity, null);
                // Runs after the add, so any cleanup of the active order's list sees the adjusted
                // quantity.
                offlineHandler.removeItemFromActiveOrderListIfNeccessary();
            }
            outcome = ActionHandlerOutcome.Offline;
        }

    }
}
