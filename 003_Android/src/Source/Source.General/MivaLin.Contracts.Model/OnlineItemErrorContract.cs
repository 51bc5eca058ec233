/*
 * Item error for online-distribution items, carrying both the scanned barcode and an activation
 * barcode beside the error fields of ItemErrorContract.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class OnlineItemErrorContract : ItemErrorContract
    {
        /// <summary>
        /// Barcode associated with this item
        /// </summary>
        public string scannedBarcode { get; set; }

        /// <summary>
        /// Activation barcode to exceptional item
        /// </summary>
        public string activationBarcode { get; set; }

	    public OnlineItemErrorContract() { }


		/// <summary>
		/// Argument order differs from the base: scannedBarcode and activationBarcode come between
		/// errorCode and itemId, so positional callers must follow this order.
		/// </summary>
		public OnlineItemErrorContract(string barcode, BarcodeTypeContract? barcodeType, string error, string description, string imageName, 
                                        int errorCode, string scannedBarcode, string activationBarcode, string itemId) : base(barcode, barcodeType, error, description, 
																													imageName, errorCode, itemId)
        {
            this.scannedBarcode = scannedBarcode;
            this.activationBarcode = activationBarcode;
        }
    }
}
