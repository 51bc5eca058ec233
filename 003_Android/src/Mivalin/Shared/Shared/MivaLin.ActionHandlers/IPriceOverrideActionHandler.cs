/*
 * An action handler initialized with an order, a scanned item, a new price and an optional user
 * id.
 */
namespace Shared
{
    public interface IPriceOverrideActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, ScannedItem scannedItem, double newPrice, long? userId);
    }
}
