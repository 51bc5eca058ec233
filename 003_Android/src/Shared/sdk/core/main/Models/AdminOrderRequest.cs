/*
 * Admin order request that attaches a UserType only when a user id is given; otherwise userType
 * stays null.
 */
namespace Shared
{
    public class AdminOrderRequest : BaseOrderRequest
    {
        public UserType userType { get; set; }

        public AdminOrderRequest(long orderId, long? userId) : base(orderId)
        {
            if (userId != null)
            {
                userType = new UserType((long)userId);
            }
        }
    }
}
