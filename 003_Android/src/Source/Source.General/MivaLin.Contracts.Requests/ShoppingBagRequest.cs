/*
 * Sends a list of shopping bag types for one order. Unlike the BaseOrderRequest types, it keeps
 * its own settable orderId.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Requests
{
    public class ShoppingBagRequest
    {
        public List<ShoppingBagTypeContract> shoppingBagTypes { get; private set; }

        public long orderId { get; set; }
        public ShoppingBagRequest(List<ShoppingBagTypeContract> shoppingBagTypes, long orderId)
        {
            this.shoppingBagTypes = shoppingBagTypes;
            this.orderId = orderId;
        }
    }
}
