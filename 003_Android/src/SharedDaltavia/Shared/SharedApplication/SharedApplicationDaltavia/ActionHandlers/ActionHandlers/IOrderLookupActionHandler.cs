/*
 * Action handler that looks up an order; the order id and the device id are both optional.
 */
namespace Shared
{
    public interface IOrderLookupActionHandler : IActionHandlerBase
    {
        void Initialize(long? orderId = null, long? deviceId = null);
    }
}
