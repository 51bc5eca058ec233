/*
 * An action handler with two Initialize overloads: one takes a cart id and an order id, the other
 * an order id and a remove-all flag.
 */
namespace Shared
{
    public interface IRemoveCartActionhandler : IActionHandlerBase
    {
        void Initialize(long cartId, long orderId);

        void Initialize(long orderId, bool removeAll);
    }
}
