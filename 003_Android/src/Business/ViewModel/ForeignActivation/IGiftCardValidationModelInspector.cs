/*
 * Holds a barcode and an offlineItem flag, with Clear to reset both.
 */
using com.mivalin.devices.api;

namespace Shared
{
    public interface IGiftCardValidationModelInspector
    {
        void Clear();

        SmartBarcode barcode { get; set; }

        bool offlineItem { get; set; }
    }
}
