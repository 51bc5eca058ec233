/*
 * Pairs a decoded barcode with its scanned image; both stay settable after construction.
 */
namespace com.mivalin.devices.api
{
    public class ScanEvent
    {

        public SmartBarcode smartBarcode { get; set; }
        public IScannedImage image { get; set; }

        public ScanEvent(SmartBarcode smartBarcode, IScannedImage image) {
            this.smartBarcode = smartBarcode;
            this.image = image;
        }
    }
}
