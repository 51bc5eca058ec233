/*
 * A Wi-Fi request carrying header bytes and a timeout that defaults to 3.
 */
namespace com.mivalin.devices.scale.api
{
    public class WifiDeviceDataRequest : IRemoteDeviceDataRequest {
        public byte[] header;
        public int timeout = 3;
    }
}
