/*
 * Contract for classes that produce a payment barcode bitmap and its text.
 */
using Android.Graphics;

namespace com.mivalin.android.core {

    public interface IPaymentBarcodeGenerator {
        string GetBarcodeToShow();

        Bitmap GenerateBarcode();

        /// <summary>
        /// Default interface implementation, so implementers that don't override it report
        /// non-square barcodes.
        /// </summary>
        public bool isSquare() {
            return false;
        }
    }
}
