
/*
 * Describes a box by its id, online state, Scale and description, and serializes them in a fixed
 * order with the scale written as a nested serializable.
 */
namespace Shared {
    public class SmartBox : ISerializable, IDeserializable<SmartBox> {
        public long id { get; set; }

        public bool online { get; set; }

        public Scale scale { get; set; }

        public string description { get; set; }

        public SmartBox() {
        }

        public SmartBox(long id, bool online, Scale scale, string description) {
            this.id = id;
            this.online = online;
            this.scale = scale;
            this.description = description;
        }

        #region [SERIALIZE]
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteLong(id);
            serializer.WriteBoolean(online);
            // The nested scale sits between the online flag and the description, and Deserialize
            // reads it back from that same position.
            serializer.WriteSerializable(scale, flags);
            serializer.WriteString(description);
        }

        public void Deserialize(IDeserializer deserializer) {
            id = deserializer.ReadLong();
            online = deserializer.ReadBoolean();
            scale = deserializer.ReadDeserializable<Scale>();
            description = deserializer.ReadString();
        }
        #endregion
    }
}
