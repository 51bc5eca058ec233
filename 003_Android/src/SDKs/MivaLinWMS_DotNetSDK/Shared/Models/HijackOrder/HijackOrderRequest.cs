/*
 * Order request that adds the operator id alongside the order id passed to the base request.
 */
using RabbitMQ.Client;

namespace Shared
{
    public class HijackOrderRequest : BaseOrderRequest
    {
        public long operatorId { get; set;}
        

        public HijackOrderRequest(long orderId, long operatorId) : base(orderId)
        {
            this.operatorId = operatorId;
        }
    }
}
