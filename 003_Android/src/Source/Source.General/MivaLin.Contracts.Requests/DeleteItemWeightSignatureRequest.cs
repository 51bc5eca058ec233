/*
 * Asks to remove the given samples from an item's weight signature, with the sampler, item,
 * barcode and store ids held by the base. The list is stored as given and may be null.
 */
using Shared.MivaLin.Contracts.Model;
using com.mivalin.devices.api;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Requests
{
    public class DeleteItemWeightSignatureRequest : ItemWeightSignatureRequest
    {
        public List<SampleContract> samples { get; set; }

        public DeleteItemWeightSignatureRequest(List<SampleContract> samples, long samplerId, string itemId, 
											    string barcode, BarcodeType barcodeType, long? storeId)
                                                : base(samplerId, itemId, barcode, barcodeType, storeId) 
        {
            this.samples = samples;
        }
    }
}
