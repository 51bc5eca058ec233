/*
 * Encodes the current order's id as a Code128 barcode bitmap and returns the same id as the
 * barcode's text. Each method fetches the order again through the shared resolver.
 */
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core {
    // Order Id as Barcode
    public class OrderIdPaymentBarcodeGenerator: IPaymentBarcodeGenerator {
        public Bitmap GenerateBarcode() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();

            var gen = new sdk.BarcodeGenerator();
            // The id is turned into a string here because SmartBarcode is built from text.
            var barcode = new SmartBarcode(smartOrder.id.ToString(), BarcodeType.Code128);
            var image = gen.Generate(barcode);
            return image;
        }


        public string GetBarcodeToShow() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();

            var orderId = smartOrder.id;
            return $"{orderId}";
        }

    }
}
