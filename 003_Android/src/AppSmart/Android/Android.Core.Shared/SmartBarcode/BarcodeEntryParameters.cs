/*
 * Pairs a scanned SmartBarcode with the BarcodeEntryAction to apply to it; both properties are set
 * only through the constructor.
 */
using com.mivalin.devices.api;

namespace Shared
{
    public class BarcodeEntryParameters
    {
        public SmartBarcode barcode { get; private set; }
        public BarcodeEntryAction action { get; private set; }
        public BarcodeEntryParameters(SmartBarcode barcode, BarcodeEntryAction action)
        {
            this.barcode = barcode;
            this.action = action;
        }
    }
}
