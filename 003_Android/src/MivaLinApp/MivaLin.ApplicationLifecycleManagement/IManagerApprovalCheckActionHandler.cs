/*
 * An action handler that must be initialized with a scanned SmartBarcode.
 */
namespace Shared
{
    public interface IManagerApprovalCheckActionHandler : IActionHandlerBase
    {
        void initialize(com.mivalin.devices.api.SmartBarcode barcode);
    }
}
