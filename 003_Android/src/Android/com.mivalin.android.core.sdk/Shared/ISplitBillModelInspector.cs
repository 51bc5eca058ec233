/*
 * Tracks split quantities per barcode, produces a merged SmartOrder from one passed in, and clears
 * its state.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface ISplitBillModelInspector
    {
        Dictionary<string, int> splitItems { get; }

        void updateSplitQty(string barcode, int qty);
        SmartOrder mergeOrder(SmartOrder order);

        void clear();
    }
}
