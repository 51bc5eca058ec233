/*
 * Supplies the default scanner; Setup's creator returns a ScannerProviderStandIn for it.
 */
namespace com.mivalin.android.core
{
    public interface IScannerProvider
    {
        com.mivalin.devices.api.IScanner provideDefault();
    }
}
