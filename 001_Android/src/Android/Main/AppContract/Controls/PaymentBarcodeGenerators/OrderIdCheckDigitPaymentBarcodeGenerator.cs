/*
 * Reads the current order from the transaction lifecycle manager and draws its id plus a trailing
 * "0" as a Code 128 barcode, while GetBarcodeToShow returns only the bare id as display text.
 */
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core {
    // Order id with check digit as barcode
    public class OrderIdCheckDigitPaymentBarcodeGenerator: IPaymentBarcodeGenerator {
        public Bitmap GenerateBarcode() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();

            // Add a control 0
            string uniqueBarcode = smartOrder.id + "0";

            var barcode = new SmartBarcode(uniqueBarcode, BarcodeType.Code128);

            var gen = new sdk.BarcodeGenerator();
            var image = gen.Generate(barcode);
            return image;
        }

        public string GetBarcodeToShow() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            long orderId = transactionManager.GetSmartOrder().id;
            return $"{orderId}";
        }
    }
}
