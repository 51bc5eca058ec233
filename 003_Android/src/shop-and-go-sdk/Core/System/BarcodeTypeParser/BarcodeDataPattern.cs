/*
 * Maps a scanned barcode to a data pattern by testing it against resolved barcoders in a fixed
 * order: wave layout first, then manager-approval layout, then the product type reported by the
 * item barcoder.
 */
using Shared.MivaLin.Tools.Barcoder;
using com.mivalin.devices.api;



namespace Shared.MivaLin.Tools
{
    public class BarcodeDataPattern : IBarcodeDataPattern
    {
        public DataPatternType GetDataPattern(SmartBarcode barcode)
        {

            // Order matters: data that fits the wave layout is never checked against the other
            // patterns.
            if (SmartResolver.GetInstance<IWaveBarcoder>().isValidBarcode(barcode.Data))
            {
                return DataPatternType.Wave;
            }
            else if (SmartResolver.GetInstance<IManagerApprovalBarcoder>().isValidBarcode(barcode.Data))
            {
                return DataPatternType.ManagerApproval;
            }
            else
            {
                IItemBarcoder itemBarcoder = SmartResolver.GetInstance<IItemBarcoder>();
                ProductType productType = itemBarcoder.getProductType(barcode);

                switch (productType)
                {
                    case ProductType.Item: return DataPatternType.Item;
                    case ProductType.ShoppingBag: return DataPatternType.ShoppingBag;
                    case ProductType.Coupon: return DataPatternType.Coupon;
                    case ProductType.Bundle: return DataPatternType.Bundle;
                    // Any product type not listed is treated as an Item.
                    default: return DataPatternType.Item;
                }
            }
        }
    }
}
