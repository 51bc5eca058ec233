/*
 * Classifies a scanned SmartBarcode into a ProductType.
 */
using com.mivalin.devices.api;

namespace Shared.MivaLin.Tools.Barcoder
{
    public interface IItemBarcoder
    {
        ProductType getProductType(SmartBarcode barcode);
    }
}
