/*
 * Serializable value of a barcode, description and price, written and read in that order.
 */
namespace Shared
{
    public class Deposit : ISerializable, IDeserializable<Deposit>
    {
        public string barcode { get; set; }

        public string description { get; set; }

        public double price { get; set; }

        public Deposit() { }

        public Deposit(string barcode, string description, double price)
        {
            this.barcode = barcode;
            this.description = description;
            this.price = price;
        }

        /// <summary>
        /// Deserialize reads the same three fields in this order; reordering either method breaks
        /// restoring saved data.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(barcode);
            serializer.WriteString(description);
            serializer.WriteDouble(price);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            barcode = deserializer.ReadString();
            description = deserializer.ReadString();
            price = deserializer.ReadDouble();
        }
    }
}
