/*
 * Bundles several item removals for one order with a removeAll flag. Each RemoveItemRequest also
 * carries its own order id.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Requests
{
    public class RemoveMultipleItemsRequest : BaseOrderRequest
    {
        public List<RemoveItemRequest> scannedItemTypes { get; set; }

        public bool removeAll;

        public RemoveMultipleItemsRequest(long orderId, List<RemoveItemRequest> scannedItemTypes, bool removeAll) : base(orderId)
        {
            this.scannedItemTypes = scannedItemTypes;
            this.removeAll = removeAll;
        }
    }
}
