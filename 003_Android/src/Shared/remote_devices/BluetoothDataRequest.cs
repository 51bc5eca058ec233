/*
 * Describes a Bluetooth data request by its service and characteristic UUIDs, notify and indicate
 * flags, and a client configuration UUID.
 */
using System;

namespace com.mivalin.devices.scale.api
{
    public class BluetoothDataRequest : IRemoteDeviceDataRequest {
        public string serviceUuid { get; set; }
        public string charateristicUuid { get; set; }
        public Boolean notify { get; set; }
        public Boolean indicate { get; set; }
        public string clientConfigUuid { get; set; }
    }
}
