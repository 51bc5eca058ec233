/*
 * Registers the Bluetooth implementations of the shared device model, navigators, chooser model
 * and sampler as singletons. It must run before BluetoothScaleChooser.Initialize, which resolves
 * the device and chooser model inspectors.
 */
using com.mivalin.Sampling.core;
using com.mivalin.Sampling.MobileScale.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingBluetoothScaleSetup
    {
        public void Initialize()
        {
            SmartResolver.RegisterSingleton<IRemoteDeviceModelInspector>(new BluetoothDeviceModelInspector());
            SmartResolver.RegisterSingleton<ISamplingOptionsNavigator>(new SamplingMultiOptionsNavigator());
            SmartResolver.RegisterSingleton<ISamplingNavigator>(new MobileScaleSamplingNavigator());
            SmartResolver.RegisterSingleton<IBluetoothDeviceChooserModelInspector>(new BluetoothScaleChooserModelInspector());
            SmartResolver.RegisterSingleton<IRemoteScaleSampler>(new BluetoothScaleSampler());
        }
    }
}
