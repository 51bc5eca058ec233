using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Requests
{
    public class ItemWeightSignatureRequest
    {
        /// <summary>
        /// Id of the sample weight
        /// </summary>
        public long? samplerId { get; set; }

        /// <summary>
        /// ID of the itemot sample
        /// </summary>
        public string itemId { get; set; }

        /// <summary>
        /// Item barcode
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// type of the barcode (Code128, EAN-13, EAN-128, etc.)
        /// </summary>
        public BarcodeType barcodeType { get; set; }

        /// <summary>
        /// Entry method same as for scanning
        /// </summary>
        public string entryMethod { get; set; }

        public long? storeId { get; set; }

        public ItemWeightSignatureRequest(long? samplerId, string itemId, string barcode, BarcodeType barcodeType, long? storeId, string entryMethod = null)
        {
            this.samplerId = samplerId;
            this.itemId = itemId;
            this.barcode = barcode;
            this.barcodeType = barcodeType;
			this.storeId = storeId == 0 ? null : storeId;

			this.entryMethod = entryMethod;
        }

        public ItemWeightSignatureRequest(string barcode,  BarcodeType barcodeType, long? storeId, string entryMethod = null)
            : this(null, null, barcode,  barcodeType, storeId,  entryMethod)
        {
        }

        public ItemWeightSignatureRequest(long samplerId, long? storeId) : this(samplerId, null, null, BarcodeType.Code128, storeId)
        {
		}

    }
}
