/*
 * An action handler that must be initialized with both an order id and a device id.
 */
namespace Shared
{
    public interface IOrderRecoveryActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId,long deviceId);
    }
}
