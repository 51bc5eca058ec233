
/*
 * Device identity record that serializes to a flat stream in a fixed field order: id, uuid, app
 * version, customer ID, device type. Only id and uuid can be set after construction. The other
 * fields are set only by the constructor or Deserialize.
 */
namespace Shared
{
    public class Device : ISerializable, IDeserializable<Device>
    {
        public long id { get; set; }
        public string uuid { get; set; }
        public string appVersion { get; private set; }
        public string customerId { get; private set; }        
        public DeviceType deviceType { get; private set; }        

        /// <summary>
        /// An empty instance is filled by Deserialize.
        /// </summary>
        public Device()
        {            
        }

        public Device(long id, string uuid, string appVersion, string customerId, DeviceType deviceType)
        {
            this.id = id;
            this.uuid = uuid;
            this.appVersion = appVersion;
            this.customerId = customerId;
            this.deviceType = deviceType;
        }        

        /// <summary>
        /// The write order must match Deserialize exactly. The device type is written last, as an
        /// enum.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteString(uuid);
            serializer.WriteString(appVersion);
            serializer.WriteString(customerId);
            serializer.WriteEnum(deviceType);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            uuid = deserializer.ReadString();
            appVersion = deserializer.ReadString();
            customerId = deserializer.ReadString();
            deviceType = deserializer.ReadEnum<DeviceType>();

        }
    }
}
