/*
 * A Bluetooth device inspector whose KeepDeviceConnection override always returns true.
 */
using com.mivalin.Sampling.core;
using com.mivalin.devices.scale.api;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class NoDisconnectDeviceModelInspector : BluetoothDeviceModelInspector
    {
        public override bool KeepDeviceConnection() => true;
    }
}
