/*
 * Pairs a numeric id with a string code, saved as a long followed by a string in both directions.
 */
namespace Shared
{
    public class ItemIdentifier : ISerializable, IDeserializable<ItemIdentifier>
    {
        public long id { get; set; }

        public string code { get; set; }

        public ItemIdentifier() { }

        public ItemIdentifier(long id, string code)
        {
            this.id = id;
            this.code = code;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteString(code);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            code = deserializer.ReadString();
        }
    }
}
