/*
 * Describes one barcode scan for an order: ItemRequest keeps the order id, barcode, type, entry
 * method and quantity, and this adds an optional weight and activation code.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    public class ScanItemRequest : ItemRequest
    {
        /// <summary>
        /// Activation code of exceptional item for online distribution
        /// </summary>
        public string activationCode { get; private set; }

        /// <summary>
        /// Scanned weight
        /// </summary>
        public double? weight { get; private set; }

        /// <summary>
        /// Quantity defaults to 1, and an omitted weight or activation code stays null.
        /// </summary>
        public ScanItemRequest(long orderId, string barcode, BarcodeTypeContract barcodeType, BarcodeEntryMethodContract entryMethodType, int quantity = 1, double? weight = null, string activationCode = null) 
                                : base(orderId, barcode, barcodeType, entryMethodType, quantity)
        {
            this.activationCode = activationCode;
            this.weight = weight;
        }
    }
}
