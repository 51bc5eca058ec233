/*
 * Holds a request status and its payload bytes.
 */
namespace com.mivalin.devices.scale.api
{
    public class RemoteDeviceDataResponse {
        public RemoteDeviceDataStatus status;
        public byte[] data;

        public RemoteDeviceDataResponse(RemoteDeviceDataStatus status, byte[] data = null) {
            this.status = status;
            // A null or omitted payload becomes an empty array, so data is not null right after
            // construction.
            this.data = data ?? new byte[0];
        }
    }
}
