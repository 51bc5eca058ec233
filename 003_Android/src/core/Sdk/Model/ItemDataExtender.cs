/*
 * Item extension with an optional id and a type string, serialized as a long then a string.
 */
namespace Shared.MivaLin.Model
{
    public class ItemDataExtender : ISerializable, IDeserializable<ItemDataExtender>
    {
        public long? id { get; set; }
        public string type { get; set; }

        public ItemDataExtender() { }

        public ItemDataExtender(long? id, string type)
        {
            this.id = id;
            this.type = type;
        }

        /// <summary>
        /// Virtual so subclasses can write extra fields after these two.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            // A null id is written as -1; on read, any negative value leaves id unset.
            serializer.WriteLong(id ?? -1);
            serializer.WriteString(type);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            long loadedId = deserializer.ReadLong();
            if (loadedId >= 0)
                id = loadedId;

            type = deserializer.ReadString();
        }
    }
}
