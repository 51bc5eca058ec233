/*
 * Contract exposing the current ScannerType and a parameterless method to change it.
 */
namespace Shared
{
    public interface IScannerChooser
    {
        ScannerType currentScannerType { get; }

        void changeScannerType();
    }
}
