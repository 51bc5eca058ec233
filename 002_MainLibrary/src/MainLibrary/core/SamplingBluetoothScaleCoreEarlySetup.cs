/*
 * Completes mobile-scale startup for Bluetooth scales by registering one BluetoothScaleChooser
 * instance as the singleton for both IRemoteScaleChooser and IBluetoothScaleChooser, so both
 * resolve to the same object.
 */
using Shared;


namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingBluetoothScaleCoreEarlySetup : SamplingMobileScaleCoreEarlySetup
    {
        protected override void RegisterRemoteScale()
        {
            var bluetoothScaleChooser = new BluetoothScaleChooser();
            SmartResolver.RegisterSingleton<IRemoteScaleChooser>(bluetoothScaleChooser);
            SmartResolver.RegisterSingleton<IBluetoothScaleChooser>(bluetoothScaleChooser);
        }
    }
}
