/*
 * Extends a remote device response with service and characteristic UUIDs. Status and data pass to
 * the base, which turns omitted data into an empty array.
 */
namespace com.mivalin.devices.scale.api
{
    public class BluetoothDataResponse : RemoteDeviceDataResponse {
        public string serviceUuid { get; set; }
        public string charateristicUuid { get; set; }

        public BluetoothDataResponse(RemoteDeviceDataStatus status, string serviceUuid, string charateristicUuid, byte[] data = null) : base(status, data) {
            this.serviceUuid = serviceUuid;
            this.charateristicUuid = charateristicUuid;
        }
    }
}
