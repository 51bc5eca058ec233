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
            foreach (var removeItem in removeItems)
            {
                var removeItem1 = Convert(removeItem);
                removeItemContracts.Add(removeItem1);
            }   
            return removeItemContracts;
        }
        
        public RemoveItemRequest Convert(BarcodeParameters barcodeParameters)
        {
            return new RemoveItemRequest(0, barcodeParameters.barcode.Data,
                new BarcodeTypeConverter().Convert(barcodeParameters.barcode.BarcodeType), barcodeParameters.quantity, new BarcodeEntryMethodConverter().Convert(barcodeParameters.entryMethod),
                barcodeParameters.scannedItemId);
        }
    }
}
