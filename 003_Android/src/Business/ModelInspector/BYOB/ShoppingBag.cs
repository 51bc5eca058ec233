/*
 * Describes a bag type by id, barcode, description, icon name and weight; the properties are set
 * only through the constructor or Deserialize.
 */
namespace Shared
{
    public class ShoppingBag : ISerializable, IDeserializable<ShoppingBag>
    {
        public long id { get; private set; }
        public string barcode { get; private set; }
        public string description { get; private set; }
        public string iconName { get; private set; }
        public double weight { get; private set; }

        public ShoppingBag()
        {
        }

        public ShoppingBag(long id, string barcode, string description, string iconName, double weight)
        {
            this.id = id;
            this.barcode = barcode;
            this.description = description;
            this.iconName = iconName;
            this.weight = weight;
        }

        /// <summary>
        /// Fields go out in a fixed order that Deserialize reads back. Subclasses call this first
        /// and append their own fields, so reordering it also breaks their streams.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteString(barcode);
            serializer.WriteString(description);
            serializer.WriteString(iconName);
            serializer.WriteDouble(weight);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            barcode = deserializer.ReadString();
            description = deserializer.ReadString();
            iconName = deserializer.ReadString();
            weight = deserializer.ReadDouble();
        }
    }
}
