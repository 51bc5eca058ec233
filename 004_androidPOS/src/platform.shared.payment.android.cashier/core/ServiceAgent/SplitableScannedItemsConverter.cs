/*
 * Converts scanned items into the contracts sent to the cashier. Each contract carries the barcode
 * data, the barcode type, the quantity and a list of extenders. An item with a positive split
 * quantity gets a single extender holding that quantity. The list overload converts each item in
 * turn and skips any that convert to null. A null list yields null, while an empty list yields an
 * empty list.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    /// <summary>
    /// Converts the scanned items sent to the cashier; an item split off the bill carries its split quantity.
    /// </summary>
    public class SplitableScannedItemsConverter
    {
        public List<SplitableScannedItemContract> Convert(List<ScannedItem> scannedItems)
        {
            if (scannedItems == null)
            {
                return null;
            }

            List<SplitableScannedItemContract> splitableScannedItems = new List<SplitableScannedItemContract>();
            foreach (var scannedItem in scannedItems)
            {
                var splitableScannedItem = Convert(scannedItem);
                // Null items are dropped, so the result can be shorter than the input.
                if (splitableScannedItem != null)
                {
                    splitableScannedItems.Add(splitableScannedItem);
                }
            }

            return splitableScannedItems;
        }

        public SplitableScannedItemContract Convert(ScannedItem scannedItem)
        {
            if (scannedItem == null)
            {
                return null;
            }

            var dataExtenderTypes = new List<AbstractDataExtendedTypeContract<SplitableScannedItemContract>>();
            // Only a positive split quantity adds an extender: 2 gives one extender with 2, while
            // 0 gives none.
            if (scannedItem.splittedQuantity > 0)
            {
                dataExtenderTypes.Add(new SplittedQuantityDataExtenderTypeContract(scannedItem.splittedQuantity));
            }

            // Without a barcode, the data is null and the type is BarcodeType's default value.
            return new SplitableScannedItemContract(scannedItem.scannedBarcode?.Data,
                                                    scannedItem.scannedBarcode?.BarcodeType ?? default(com.mivalin.devices.api.BarcodeType),
                                                    scannedItem.quantity,
                                                    dataExtenderTypes);
        }
    }
}
