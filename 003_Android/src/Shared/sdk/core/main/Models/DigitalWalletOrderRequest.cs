/*
 * Order request carrying only the order id handed to the base constructor.
 */
namespace Shared
{
    public class DigitalWalletOrderRequest : BaseOrderRequest
    {
        public DigitalWalletOrderRequest(long orderId) : base(orderId) { }
    }
}
