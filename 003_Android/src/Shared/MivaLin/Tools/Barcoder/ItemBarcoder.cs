/*
 * Classifies a barcode as a bundle when its data starts with the bundle prefix and is at least 30
 * characters long, and as a plain item otherwise.
 */
using System;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Tools.Barcoder
{
    public class ItemBarcoder : IItemBarcoder
    {
        private string bundlePrefix = "123";
        private int bundleMinLength = 30;

        public ProductType getProductType(SmartBarcode barcode)
        {
            // Both tests must pass: a 29-character code starting with 123 is still an Item.
            if (barcode.Data.StartsWith(bundlePrefix) && barcode.Data.Length >= bundleMinLength )
            {
                return ProductType.Bundle;
            }

            return ProductType.Item;
        }
    }
}
