/*
 * Order request that carries scanned item details with the order id. The item list is get-only,
 * fixed when the object is constructed.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class PostOrderRequest : BaseOrderRequest
    {
        public List<SplitableScannedItemContract> itemDetails { get; }

        public PostOrderRequest(long orderId, List<SplitableScannedItemContract> itemDetails)
        {
            this.itemDetails = itemDetails;
            this.orderId = orderId;
        }
    }
}
