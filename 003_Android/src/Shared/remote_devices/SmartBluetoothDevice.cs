/*
 * Holds a remote device's connection state, address and name, and writes or reads them through a
 * serializer field by field. Equals(Object) and GetHashCode go by address alone, while the typed
 * Equals also compares name and state.
 */
using System;
using Shared;

namespace com.mivalin.devices.scale.api
{
    public class SmartBluetoothDevice : IRemoteDevice, ISerializable, IDeserializable<SmartBluetoothDevice> {

        public DeviceConnectionState state { get; set; }
        public string address { get; set; }
        public string name;

        public override Boolean Equals(Object obj)
        {
            if (obj != null && obj is SmartBluetoothDevice)
            {
                SmartBluetoothDevice c = (SmartBluetoothDevice)obj;
                // Two null addresses count as equal; a null and a non-null address never do.
                return (this.address == null && c.address == null) || (this.address != null && this.address.Equals(c.address)) || (c.address != null && c.address.Equals(this.address));
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Stricter than Equals(Object): address, name and state must all match, so devices with
        /// one address but different states differ here.
        /// </summary>
        public Boolean Equals(SmartBluetoothDevice compare) {
            Boolean isMatch = (this.address == null && compare.address == null) || (this.address != null && this.address.Equals(compare.address)) || (compare.address != null && compare.address.Equals(this.address));
            Boolean isNameMatch = (this.name == null && compare.name == null) || (this.name != null && this.name.Equals(compare.name)) || (compare.name != null && compare.name.Equals(this.name));
            Boolean isSame = state == compare.state;
            return isMatch && isNameMatch && isSame;
        }

        public override int GetHashCode()
        {
            // A null address hashes to 0.
            return address == null ? 0 : address.GetHashCode();
        }

        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteEnum(state);
            serializer.WriteString(address);
            serializer.WriteString(name);
        }

        /// <summary>
        /// Reads in the same order Serialize writes (state, address, name); changing either order
        /// alone misreads the fields.
        /// </summary>
        public void Deserialize(IDeserializer deserializer) {
            state = deserializer.ReadEnum<DeviceConnectionState>();
            address = deserializer.ReadString();
            name = deserializer.ReadString();
        }
    }
}
