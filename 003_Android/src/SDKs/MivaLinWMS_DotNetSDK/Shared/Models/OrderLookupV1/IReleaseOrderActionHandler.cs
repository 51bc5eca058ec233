/*
 * An action handler initialized with an order id and a flag for ignoring errors.
 */
namespace Shared
{
    public interface IReleaseOrderActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, bool igonreErrors);
    }
}
