/*
 * Holds an optional shopper id and a shopper string, and serializes them with -1 marking a missing
 * id.
 */
using System;
namespace Shared
{
    public class ShopperDataExtender : ISerializable, IDeserializable<ShopperDataExtender>
    {
        public long? id { get; set; }
        public string shopper { get; set; }

        public ShopperDataExtender()
        {
        }
        public ShopperDataExtender(long? id, string shopper)
        {
            this.id = id;
            this.shopper = shopper;
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            var id = deserializer.ReadLong();
            // A null id is written as -1 and read back as null, while a stored 5 round-trips as 5.
            // Any negative value read leaves id untouched, which is null on a fresh instance.
            if (id >= 0)
            {
                this.id = id;
            }
            shopper = deserializer.ReadString();
        }

        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id ?? -1);
            serializer.WriteString(shopper);
        }

        public override string ToString()
        {
            return String.Format("{0} - id: {1}, shopper: {2}", GetType().Name, id, shopper);
        }
    }
}
