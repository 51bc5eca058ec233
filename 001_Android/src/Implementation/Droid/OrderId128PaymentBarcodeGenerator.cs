/*
 * Produces the payment barcode bitmap from the current smart order's id, which is fetched through
 * SmartResolver from the transaction lifecycle manager. The id is turned into the prefix 25
 * followed by the id zero-padded to at least five digits. That string is then encoded as CODE128
 * by BarcodeGenerator.
 */
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;
using static Android.Graphics.Bitmap;

namespace com.mivalin.android.core
{
    public class OrderId128PaymentBarcodeGenerator: IPaymentBarcodeGenerator
    {
        public Bitmap GenerateBarcode()
        {
            Bitmap barcodeImage;

            string orderId = GetBarcodeToShow();
            SmartBarcode barcode = new SmartBarcode(orderId, BarcodeType.CODE128);
            BarcodeGenerator generator = new BarcodeGenerator();
            barcodeImage = generator.Generate(barcode);

            return barcodeImage;
        }

        public string GetBarcodeToShow()
        {
            var transactionLifecycle = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            long smartOrderId = transactionLifecycle.GetSmartOrder().id;
            return convertToBarcodeData(smartOrderId.ToString());
        }

        private string convertToBarcodeData(string orderId)
        {
            // 25[5 digit number]  
            string result = orderId;
            // Pads on the left only up to five characters, and longer ids pass unchanged. For
            // example, 42 becomes 2500042 and 1234567 becomes 251234567.
            while (result.Length < 5)
            {
                result = "0" + result;
            }
            return "25" + result;
        }
    }
}
