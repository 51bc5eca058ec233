/*
 * Builds a Code128 barcode from the member id on the current order, fetched through the shared
 * resolver's transaction manager.
 */
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core {

    // Member's id as barcode
    public class MemberIdPaymentBarcodeGenerator: IPaymentBarcodeGenerator {
        public Bitmap GenerateBarcode() {
            BarcodeGenerator barcodeGenerator = new BarcodeGenerator();
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();
            var barcode = new SmartBarcode(smartOrder.memberId, BarcodeType.Code128);
            var image = barcodeGenerator.Generate(barcode);
            return image;
        }


        /// <summary>
        /// The text returned here is the order id, not the member id encoded by GenerateBarcode.
        /// </summary>
        public string GetBarcodeToShow() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();

            var orderId = smartOrder.id;
            return $"{orderId}";
        }
    }
}
