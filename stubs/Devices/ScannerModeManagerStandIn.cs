// Stands in for the hand-held (laser) scanner's mode setting (Shared.IScannerModeManager): trigger or hands-free,
// kept on the ScannerStandIn.
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.devices.standin
{
    public class ScannerModeManagerStandIn : IScannerModeManager
    {
        public HandHeldScannerMode getCurrentScannerMode()
        {
            return ScannerStandIn.Instance.HandHeldMode;
        }

        public void setHandsFreeEnabled(bool isEnabled)
        {
            ScannerStandIn.Instance.HandHeldMode = isEnabled ? HandHeldScannerMode.HandsFree : HandHeldScannerMode.Trigger;
        }
    }
}
