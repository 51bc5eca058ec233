/*
 * Holds a short and a long text for an item, and writes and reads them as two strings, short
 * first.
 */
namespace Shared
{
    public class ItemDescription : ISerializable, IDeserializable<ItemDescription>
    {
        public string shortValue { get; private set; }
        public string longValue { get; private set; }

        public ItemDescription() { }

        public ItemDescription(string shortValue, string longValue)
        {
            this.shortValue = shortValue;
            this.longValue = longValue;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(shortValue);
            serializer.WriteString(longValue);
        }

        /// <summary>
        /// Must read in the same order as Serialize writes; swapping either side would swap the two
        /// texts.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            shortValue = deserializer.ReadString();
            longValue = deserializer.ReadString();
        }
    }
}
