/*
 * Registers the Wi-Fi counterparts as singletons; unlike the Bluetooth setup it registers no
 * chooser model inspector, and RbcScaleChooser resolves none.
 */
using com.mivalin.Sampling.core;
using com.mivalin.Sampling.MobileScale.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingWifiScaleSetup
    {
        public void Initialize()
        {
            SmartResolver.RegisterSingleton<IRemoteDeviceModelInspector>(new WifiDeviceModelInspector());
            SmartResolver.RegisterSingleton<ISamplingNavigator>(new MobileScaleSamplingNavigator());
            SmartResolver.RegisterSingleton<ISamplingOptionsNavigator>(new SamplingMultiOptionsNavigator());
            SmartResolver.RegisterSingleton<IRemoteScaleSampler>(new RbcScaleSampler());
        }
    }
}
