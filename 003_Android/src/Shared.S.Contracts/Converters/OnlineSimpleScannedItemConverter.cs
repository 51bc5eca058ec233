/*
 * Converts online scanned items into the simple scanned-item contracts sent to the server. It
 * relies on the entry method, item type, sale price and action converters inherited from
 * SimpleScannedItemsConverter.
 */
using System.Collections.Generic;
using com.mivalin.android.core.sdk.MivaLin.Model;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class OnlineSimpleScannedItemConverter : SimpleScannedItemsConverter {

        public List<OnlineSimpleScannedItemContract> Convert(List<OnlineScannedItem> scannedItems) {
            // A null list gives null, and items that convert to null are left out.
            if (scannedItems == null) {
                return null;
            }

            var onlineSimpleScannedItemContracts = new List<OnlineSimpleScannedItemContract>();
            foreach (var scannedItem in scannedItems) {
                var onlineSimpleScannedItemContract = Convert(scannedItem);
                if (onlineSimpleScannedItemContract != null) {
                    onlineSimpleScannedItemContracts.Add(onlineSimpleScannedItemContract);
                }
            }

            return onlineSimpleScannedItemContracts;
        }

        public OnlineSimpleScannedItemContract Convert(OnlineScannedItem scannedItem) {
            if (scannedItem == null) {
                return null;
            }

            // The scanned barcode is split into its data and its barcode type, so it must be
            // non-null; quantity, activation code and weight are copied, while entry method, item
            // type, sale price and actions go through the inherited converters.
            return new OnlineSimpleScannedItemContract(scannedItem.activationCode, scannedItem.scannedBarcode.Data,
                scannedItem.scannedBarcode.BarcodeType, scannedItem.quantity,
                entryMethodConverter.Convert(scannedItem.entryMethod),
                scannedItemTypeConverter.Convert(scannedItem.type),
                salePriceConverter.Convert(scannedItem.salePrice), actionConverter.convert(scannedItem.actions), scannedItem.weight);
        }
    }
}
