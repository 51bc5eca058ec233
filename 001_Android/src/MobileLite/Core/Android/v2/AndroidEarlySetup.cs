/*
 * Early setup for this app: it supplies the core early setup, shows the switch-scanner menu
 * component, and picks the Wi-Fi or Bluetooth sampling early setup.
 */
using com.mivalin.android.Sampling.MobileScale;
using Shared;

namespace com.mivalin.android.core
{
    public class AndroidEarlySetup : AndroidBaseEarlySetup
    {
        protected override ICoreEarlySetup createCoreEarlySetup()
        {
            return new AppCoreEarlySetup();
        }

        protected override UnmutableAttributes createUnmutableAttributes()
        {
            return new UnmutableAttributes(showSwitchScannerMenuComponent: true);
        }

        protected override ISamplingEarlySetup CreateSamplingEarlySetup()
        {
            // The flag is true only when MIVALIN_SCALE is "wifi". Setup makes the same check when
            // choosing the scale setup, so the early and later setups agree.
            if (ConfigurationFlag.UsesWifiScale())
                return new SamplingWifiAndroidEarlySetup();
            return new SamplingBluetoothAndroidEarlySetup();
        }
    }
}
