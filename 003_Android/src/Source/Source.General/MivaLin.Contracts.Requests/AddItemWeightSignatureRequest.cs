/*
 * Adds one weighed sample to an item's weight signature, with the sampler, item, barcode and store
 * ids kept by the base.
 */
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Requests
{
    public class AddItemWeightSignatureRequest : ItemWeightSignatureRequest
    {
        /// <summary>
        /// Weight of the new sample
        /// </summary>
        public double weight { get; set; }

        /// <summary>
        /// The base constructor sends a storeId of 0 as null.
        /// </summary>
        public AddItemWeightSignatureRequest(double weight, long samplerId, string itemId, 
											  string barcode, BarcodeType barcodeType, long? storeId) 
                              : base(samplerId, itemId, barcode, barcodeType, storeId)
        {
            this.weight = weight;
        }
    }
}
