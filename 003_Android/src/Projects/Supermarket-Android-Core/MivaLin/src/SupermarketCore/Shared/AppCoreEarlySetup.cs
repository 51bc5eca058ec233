using com.mivalin.Sampling.MobileScale.core;

namespace Shared {
    public class AppCoreEarlySetup : CoreEarlySetup {
        // Model inspectors that nothing else registers. Before the base ones: the transaction lifecycle manager's
        // operator model inspector takes the linked-item barcodes one when it is constructed.
        protected override void RegisterEssential() {
            SmartResolver.RegisterSingleton<ILinkedItemBarcodesModelInspector>(new LinkedItemBarcodesModelInspector());
            SmartResolver.RegisterSingleton<ILinkedItemModelInspector>(new LinkedItemModelInspector());
            SmartResolver.RegisterSingleton<IErrorModelInspector>(new ErrorModelInspector());
            SmartResolver.RegisterSingleton<ICustomerCardDataModelInspector>(new CustomerCardDataModelInspector());
            SmartResolver.RegisterSingleton<Shared.MivaLin.Interfaces.IBucketProvider>(new ConfigurationFlag());
            base.RegisterEssential();
        }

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
