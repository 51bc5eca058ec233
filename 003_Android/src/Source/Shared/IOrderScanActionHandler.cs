/*
 * Action handler for an order barcode scanned on the given device.
 */
namespace Shared
{
    public interface IOrderScanActionHandler : IActionHandlerBase
    {
        void Initialize(string barcode, long deviceId);
    }
}
