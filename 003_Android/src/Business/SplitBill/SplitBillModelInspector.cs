/*
 * Collects per-barcode split quantities and later writes them onto matching items of an order.
 * Updates for the same barcode add together, and mergeOrder applies only the non-zero totals.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
    public class SplitBillModelInspector : ISplitBillModelInspector
    {
        public Dictionary<string, int> splitItems { get; private set; }

        public void updateSplitQty(string barcode, int qty)
        {
            // A zero update is ignored, and the dictionary is created lazily on the first non-zero
            // one.
            if (qty == 0)
                return;

            if (splitItems == null)
                splitItems = new Dictionary<string, int>();

            // Quantities accumulate: 3 then -1 leaves 2, while 2 then -2 leaves a key at 0 that
            // mergeOrder skips.
            if (splitItems.ContainsKey(barcode))
                splitItems[barcode] += qty;
            else
                splitItems.Add(barcode, qty);
        }

        public SmartOrder mergeOrder(SmartOrder order)
        {
            if (splitItems == null || splitItems.Count == 0)
                return order;

            foreach (var barcode in splitItems.Keys)
            {
                var qty = splitItems[barcode];
                if (qty == 0)
                    continue;

                // Only the first item whose scanned barcode data matches is changed; barcodes with
                // no matching item are skipped.
                var itemToSplit = order.items.Where(item => item.scannedBarcode.Data == barcode).FirstOrDefault();
                if (itemToSplit == null)
                    continue;

                // Overwrites any earlier splittedQuantity rather than adding to it.
                itemToSplit.splittedQuantity = qty;
            }

            return order;
        }

        public void clear()
        {
            // Empties the existing dictionary but keeps it, and does nothing while it was never
            // created.
            splitItems?.Clear();
        }
    }
}
