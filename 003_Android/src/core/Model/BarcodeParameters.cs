/*
 * Builds BarcodeParameters from scanned items or from item error records, one result per input in
 * the same order.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Model
{
    public class BarcodeParametersConverter
    {
        public List<BarcodeParameters> Convert(List<ScannedItem> scannedItems)
        {
            var barcodeParametersList = new List<BarcodeParameters>();
            // A null list throws on enumeration; an empty one returns an empty list.
            foreach (var scannedItem in scannedItems)
            {
                var barcodeParameters = Convert(scannedItem);
                barcodeParametersList.Add(barcodeParameters);
            }
            return barcodeParametersList;
        }

        public BarcodeParameters Convert(ScannedItem scannedItem)
        {
            // Keeps the scanned item's barcode, quantity and id; the parameterless
            // BarcodeEntryMethod leaves action and reason at their enum defaults.
            return new BarcodeParameters(scannedItem.scannedBarcode, new BarcodeEntryMethod(), scannedItem.quantity, scannedItem.id);
        }

        public List<BarcodeParameters> Convert(List<ItemErrorDto> scannedItems)
        {
            var barcodeParametersList = new List<BarcodeParameters>();
            foreach (var scannedItem in scannedItems)
            {
                var barcodeParameters = Convert(scannedItem);
                barcodeParametersList.Add(barcodeParameters);
            }
            return barcodeParametersList;
        }

        public BarcodeParameters Convert(ItemErrorDto scannedItem)
        {
            // Error records supply only a barcode, so quantity falls back to 1 and scannedItemId
            // to null.
            return new BarcodeParameters(scannedItem.barcode, new BarcodeEntryMethod());
        }
    }
}
