namespace Shared.MivaLin.Contracts.Model
{

    /// <summary>
    /// An item that was guessed by the intelligence layer
    /// </summary>
    public class GuessedItemContract : GuessedObjectContract
    {
        /// <summary>
        /// real item id in memorystore
        /// </summary>
        public string itemId { get; set; }

        /// <summary>
        /// barcode that was sent with the order (if related)
        /// </summary>
        public string scannedBarcode { get; set; }

        /// <summary>
        /// barcode type of if barcode was sent (related to the sent barcode too)
        /// </summary>
        public BarcodeTypeContract? barcodeType { get; set; }

        public GuessedItemActionContract action { get; set; }
        
        public GuessedItemContract() { }

        public GuessedItemContract(string description, long existingQuantity, string itemId, string scannedBarcode, BarcodeTypeContract barcodeType, GuessedItemActionContract action) : base(description, existingQuantity)
        {
            this.itemId = itemId;
            this.scannedBarcode = scannedBarcode;
            this.barcodeType = barcodeType;
            this.action = action;
        }
    }
}
