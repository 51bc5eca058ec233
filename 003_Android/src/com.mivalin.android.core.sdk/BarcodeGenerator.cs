/*
 * Renders a SmartBarcode as an Android Bitmap using ZXing. The barcode's type is first translated
 * to a ZXing format, a writer is set up with that format, and the barcode's data string is then
 * encoded into the image.
 */
using Android.Graphics;
using com.mivalin.devices.api;
using ZXing;
using ZXing.Mobile;

namespace com.mivalin.android.core.sdk
{
    public class BarcodeGenerator
    {
        public Bitmap Generate(SmartBarcode barcode)
        {
            var writer = new BarcodeWriter()
            {
                Format = getFormat(barcode.BarcodeType),
            };

            return writer.Write(barcode.Data);
        }

        private ZXing.BarcodeFormat getFormat(BarcodeType type)
        {
            switch(type)
            {
                case BarcodeType.Code128: return BarcodeFormat.CODE_128;
                case BarcodeType.DataBar14: return BarcodeFormat.RSS_14;
                case BarcodeType.DataBarExpanded: return BarcodeFormat.RSS_EXPANDED;
                // DataBarLimited shares the RSS_14 format with DataBar14, so both types produce
                // the same kind of symbol.
                case BarcodeType.DataBarLimited: return BarcodeFormat.RSS_14;
                case BarcodeType.DataMatrix: return BarcodeFormat.DATA_MATRIX;
                case BarcodeType.EAN13: return BarcodeFormat.EAN_13;
                case BarcodeType.EAN8: return BarcodeFormat.EAN_8;
                case BarcodeType.ITF: return BarcodeFormat.ITF;
                case BarcodeType.Pdf417: return BarcodeFormat.PDF_417;
                case BarcodeType.QR: return BarcodeFormat.QR_CODE;
                case BarcodeType.UPCA: return BarcodeFormat.UPC_A;
                case BarcodeType.UPCE: return BarcodeFormat.UPC_E;

                // Any type not listed above falls back to CODE_128 rather than throwing, so
                // Generate always gets a usable format.
                default:
                return BarcodeFormat.CODE_128;
            }
        }
    }
}
