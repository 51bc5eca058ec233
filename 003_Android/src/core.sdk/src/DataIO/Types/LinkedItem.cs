/*
 * Describes a linked product by barcode, item id, description and unit count, and serves it as an
 * Item-type IProductParamsProvider. Serialize and Deserialize move the four fields through the
 * serializer in the same fixed order.
 */
namespace Shared {
    public class LinkedItem : IProductParamsProvider, ISerializable, IDeserializable<LinkedItem> {
        public string barcode { get; set; }
        public string itemId { get; set; }
        public string description { get; set; }
        public int units { get; set; }

        public LinkedItem() {
        }

        public LinkedItem(string barcode, string itemId, string description, int units) {
            this.barcode = barcode;
            this.itemId = itemId;
            this.description = description;
            this.units = units;
        }

        #region IProductParamsProvider
        public ProductType productType => ProductType.Item;

        public string getIconName() {
            return null;
        }

        /// <summary>
        /// Returns null rather than itemId, so provider consumers get no id from this type.
        /// </summary>
        public string getId() {
            return null;
        }

        public string getBarcode() {
            return barcode;
        }

        public string getScannedBarcode() {
            return null;
        }
        #endregion

        #region ISerialize

        /// <summary>
        /// Writes barcode, itemId, description and units in this order; Deserialize relies on that
        /// exact sequence.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteString(barcode);
            serializer.WriteString(itemId);
            serializer.WriteString(description);
            serializer.WriteInt(units);
        }

        public void Deserialize(IDeserializer deserializer) {
            barcode = deserializer.ReadString();
            itemId = deserializer.ReadString();
            description = deserializer.ReadString();
            units = deserializer.ReadInt();
        }
        #endregion
    }
}
