/*
 * Adds a known scanned item to an order by wrapping its barcode as a Code128 SmartBarcode and
 * passing it to the base scanned-item flow.
 */
using com.mivalin.devices.api;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Model;
using System;

namespace Shared
{
    public class AddKnownItemActionHandler : AddScannedItemActionHandler, IAddKnownItemActionHandler
    {
        ScannedItem knownItem;
        public void Initialize(long orderId, ScannedItem knownItem, BarcodeEntryMethod entryMethod, int quantity, Action<ActionHandlerOutcome> warningCallback, long? scannedItemId = null)
        {
            // This is stored before the base Initialize runs, because handleOfflineItem reads it
            // later.
            this.knownItem = knownItem;
            SmartBarcode sku = new SmartBarcode(knownItem.barcode, BarcodeType.Code128);
            Initialize(orderId, sku, entryMethod, quantity, null, warningCallback, scannedItemId);
        }

        /// <summary>
        /// Offline, the item takes the handler's current quantity and entry method, then is added
        /// to or updated in the active order.
        /// </summary>
        protected override void handleOfflineItem()
        {
            knownItem.quantity = quantity;
            knownItem.entryMethod = entryMethod;

            OfflineItemHandler offlineItemHandler = new OfflineItemHandler();
            offlineItemHandler.addOrUpdateOfflineItemInActiveOrder(knownItem, quantity, scannedItemId);
            offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();
        }

    }
}
