/*
 * Reads which DataPatternType a scanned barcode follows.
 */
using com.mivalin.devices.api;

namespace Shared.MivaLin.Tools
{
    public interface IBarcodeDataPattern
    {
        DataPatternType GetDataPattern(SmartBarcode barcode);
    }
}
