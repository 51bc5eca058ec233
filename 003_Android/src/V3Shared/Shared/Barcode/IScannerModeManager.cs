/*
 * Contract reporting the current HandHeldScannerMode and turning hands-free mode on or off.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public interface IScannerModeManager
    {
        HandHeldScannerMode getCurrentScannerMode();

        void setHandsFreeEnabled(bool isEnabled);
    }
}
