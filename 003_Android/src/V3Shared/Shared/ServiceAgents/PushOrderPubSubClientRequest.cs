/*
 * Pub/sub client request that adds an order status and a total price.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class PushOrderPubSubClientRequest : PubSubClientRequest
    {
        public OrderStatus status { get; set; }
        public double totalPrice { get; set; }
    }
}
