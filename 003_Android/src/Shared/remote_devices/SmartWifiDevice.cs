/*
 * A Wi-Fi device holding a connection state, address and port, which it writes and reads through
 * the shared serializer interfaces.
 */
using Shared;

namespace com.mivalin.devices.scale.api
{
    public class SmartWifiDevice: IRemoteDevice, ISerializable, IDeserializable<SmartWifiDevice> {
        public DeviceConnectionState state { get; set; }
        public string address { get; set; }
        public int port;

        public void Serialize(ISerializer serializer, int flags) {
            // Deserialize reads the fields in this same order (state, address, port), so any
            // change here must be made in both methods.
            serializer.WriteEnum(state);
            serializer.WriteString(address);
            serializer.WriteInt(port);
        }

        public void Deserialize(IDeserializer deserializer) {
            state = deserializer.ReadEnum<DeviceConnectionState>();
            address = deserializer.ReadString();
            port = deserializer.ReadInt();
        }
    }
}
