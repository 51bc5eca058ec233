/*
 * Draws the current order's external order id as a barcode bitmap, falling back to the internal
 * order id when there is no external one.
 */
using System;
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core {

    // External Order Id as Barcode
    public class ExternalOrderIdPaymentBarcodeGenerator: IPaymentBarcodeGenerator {
        public Bitmap GenerateBarcode() {
            var message = GetBarcodeToShow();

            var barcode = new SmartBarcode(message, BarcodeType.Code39);

            var barcodeGenerator = new sdk.BarcodeGenerator();

            Bitmap image;

            // Code39 is tried first; on any exception the same barcode object is switched to
            // Code128 and generated again, and a second failure propagates to the caller.
            try {
                image = barcodeGenerator.Generate(barcode);
            } catch(Exception) {
                barcode.BarcodeType = BarcodeType.Code128;
                image = barcodeGenerator.Generate(barcode);
            }
            return image;
        }


        public string GetBarcodeToShow() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();

            // A null externalOrderId falls back to id, which then becomes the barcode text.
            var orderId = smartOrder.externalOrderId ?? smartOrder.id;

            return $"{orderId}";
        }
    }
}
