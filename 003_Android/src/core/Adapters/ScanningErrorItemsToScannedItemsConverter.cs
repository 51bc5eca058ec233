/*
 * Maps each scanning error to a scanned item contract, keeping its barcode and using its
 * occurrence count as the quantity.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Model
{
    public class ScanningErrorItemsToScannedItemsConverter
    {
        public List<ScannedItemContract> Convert(List<ProductScanningError> scanningErrorItems)
        {
            var scannedItems = new List<ScannedItemContract>();

            foreach (var item in scanningErrorItems)
            {
                // An itemId that is null or not a whole number leaves id at 0 instead of throwing.
                long.TryParse(item.itemId, out var id);

                scannedItems.Add(new ScannedItemContract()
                {
                    id = id,
                    quantity = item.numOccurrences,
                    scannedBarcode = item.scannedBarcode
                });
            }

            return scannedItems;
        }
    }
}
