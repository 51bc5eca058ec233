// Stands in for the scanner vendor's provider of the phone's scanner (com.mivalin.android.core.IScannerProvider):
// the phone has one scanner, the ScannerStandIn.
using com.mivalin.android.core;
using com.mivalin.devices.api;

namespace com.mivalin.devices.standin
{
    public class ScannerProviderStandIn : IScannerProvider
    {
        public IScanner provideDefault()
        {
            return ScannerStandIn.Instance;
        }
    }
}
