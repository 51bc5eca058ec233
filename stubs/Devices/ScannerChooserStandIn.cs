// Stands in for the scanner vendor's chooser between the phone's camera scanner and its laser scanner
// (Shared.IScannerChooser): switches the ScannerStandIn between its two modes.
using Shared;

namespace com.mivalin.devices.standin
{
    public class ScannerChooserStandIn : IScannerChooser
    {
        public ScannerType currentScannerType => ScannerStandIn.Instance.Mode;

        public void changeScannerType()
        {
            var scanner = ScannerStandIn.Instance;
            scanner.Mode = scanner.Mode == ScannerType.Laser ? ScannerType.Camera : ScannerType.Laser;
        }
    }
}
