/*
 * Defines two admin order request bodies on AdminOrderRequest: a push request that adds a reason,
 * and an unlock request whose user id may be null.
 */
using Android.Database;
using Newtonsoft.Json;

namespace Shared
{
    public class OrderPushRequest : AdminOrderRequest
    {
        public ReasonType reason { get; set; }

        public OrderPushRequest(long orderId, long userId, ReasonType reason) : base(orderId, userId)
        {
            this.reason = reason;
        }
    }

    public class OrderUnlockRequest : AdminOrderRequest
    {
        public OrderUnlockRequest(long orderId, long? userId) : base(orderId, userId)
        {
        }
    }
}
