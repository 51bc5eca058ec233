/*
 * Immutable pair of an order id and an app user id, set once through the constructor.
 */
namespace Shared
{
    public class DeepLinkAppUser
    {
        public long orderId { get; private set; }
        public long appUserId { get; private set; }

        public DeepLinkAppUser(long orderId, long appUserId)
        {
            this.orderId = orderId;
            this.appUserId = appUserId;
        }
    }
}
