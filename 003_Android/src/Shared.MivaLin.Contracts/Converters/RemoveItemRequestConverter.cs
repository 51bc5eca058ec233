/*
 * Builds one remove-item request per barcode parameter set, in input order. Barcode type and entry
 * method are mapped by their own converters.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class RemoveItemRequestConverter
    {
        public List<RemoveItemRequest> Convert(List<BarcodeParameters> removeItems)
        {
            List<RemoveItemRequest> removeItemContracts = new List<RemoveItemRequest>();
            // A null list throws here, because foreach needs an instance.
            foreach (var removeItem in removeItems)
            {
                removeItemContracts.Add(Convert(removeItem));
            }   
            return removeItemContracts;
        }
        
        public RemoveItemRequest Convert(BarcodeParameters barcodeParameters)
        {
            // The leading argument is always 0. Data and type come from the nested barcode, so
            // barcodeParameters.barcode must not be null.
            return new RemoveItemRequest(0, barcodeParameters.barcode.Data,
                new BarcodeTypeConverter().Convert(barcodeParameters.barcode.BarcodeType), barcodeParameters.quantity, new BarcodeEntryMethodConverter().Convert(barcodeParameters.entryMethod),
                barcodeParameters.scannedItemId);
        }
    }
}
