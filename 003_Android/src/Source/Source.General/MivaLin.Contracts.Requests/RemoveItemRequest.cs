/*
 * Removes a quantity of a barcode's item from an order. scannedItemId is null by default and names
 * the scanned entry to remove.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    public class RemoveItemRequest : ItemRequest
    {
        /// <summary>
        /// Unique id of the item to remove
        /// </summary>
        public long? scannedItemId { get; set; }

        /// <summary>
        /// Unlike ScanItemRequest, quantity has no default and comes before the entry method.
        /// </summary>
        public RemoveItemRequest(long orderId, string barcode, BarcodeTypeContract barcodeType, int quantity, BarcodeEntryMethodContract entryMethodType,long? scannedItemId = null) : 
                                base(orderId, barcode, barcodeType, entryMethodType, quantity)
        {
            this.scannedItemId = scannedItemId;
        }
    }
}
