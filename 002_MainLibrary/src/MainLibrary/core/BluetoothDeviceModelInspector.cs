/*
 * Ends a Bluetooth device session: it disconnects through the resolved Bluetooth manager, detaches
 * the manager's listener, then clears this inspector's own state.
 */
using System.Timers;
using com.mivalin.devices.scale.api;
using com.mivalin.Sampling.core;
using Shared;


namespace com.mivalin.Sampling.MobileScale.core
{
    public class BluetoothDeviceModelInspector : DeviceModelInspectorBase
    {
        public override void Exit()
        {
            var manager = SmartResolver.GetInstance<IBluetoothManager>();
            manager.Disconnect();
            manager.DeviceListener = null;
            Clear();
        }
    }
}
