/*
 * An action handler whose order id and device id are both optional and default to null.
 */
namespace Shared
{
    public interface IOrderLookupV1ActionHandler : IActionHandlerBase
    {
        void Initialize(long? orderId = null, long? deviceId = null);
    }
}
