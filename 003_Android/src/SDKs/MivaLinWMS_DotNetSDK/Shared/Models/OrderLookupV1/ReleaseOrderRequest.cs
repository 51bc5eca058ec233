/*
 * Order request carrying only the order id given to the base.
 */
using RabbitMQ.Client;

namespace Shared
{
    public class ReleaseOrderRequest : BaseOrderRequest
    {
        public ReleaseOrderRequest (long orderId) : base(orderId)
        {
        }
    }
}
