using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    public abstract class ItemRequest : BaseOrderRequest
    {
        /// <summary>
        /// Scanned barcode
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// The number of same items that were scanned
        /// </summary>
        public int quantity { get; private set; }

        /// <summary>
        /// Type of the scanned barcode
        /// </summary>
        public BarcodeTypeContract barcodeType { get; private set; }

        /// <summary>
        /// The method the item was entered
        /// </summary>
        public BarcodeEntryMethodContract entryMethod { get; private set; }


        public ItemRequest(long orderId, string barcode, BarcodeTypeContract barcodeType, BarcodeEntryMethodContract entryMethod, int quantity = 1) : base(orderId)
        {
            this.barcode = barcode;
            this.entryMethod = entryMethod;
            this.barcodeType = barcodeType;
            this.quantity = quantity;
        }
    }
}
