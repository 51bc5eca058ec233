using com.mivalin.Sampling.MobileScale.core;

namespace Shared {
    public class AppCoreEarlySetup : CoreEarlySetup {
        protected override IConfigurationFlag CreateConfigurationFlag() {
            return new ConfigurationFlag();
        }

        protected override ISamplingCoreEarlySetup CreateSamplingCoreEarlySetup() {
            if (ConfigurationFlag.UsesWifiScale())
                return new SamplingWifiScaleCoreEarlySetup();
            return new SamplingBluetoothScaleCoreEarlySetup();
        }
    }
}
