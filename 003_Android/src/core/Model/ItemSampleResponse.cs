/*
 * Describes one item and its unattached samples, exposes the item through the product parameter
 * getters, and serializes it field by field.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Model
{
    public class ItemSampleResponse : IProductParamsProvider, ISerializable, IDeserializable<ItemSampleResponse>
    {
        public string itemId { get; set; }
        public string barcode { get; set; }
        public string scannedBarcode { get; set; }
        public string description { get; set; }
        public List<UnattachedSample> samples { get; set; }

        /// <summary>
        /// Fixed: this response always reports an item, never another product type.
        /// </summary>
        public ProductType productType => ProductType.Item;

        public string getIconName()
        {
            // No icon for this type; callers get null.
            return null;
        }

        public string getId()
        {
            // The identifier is itemId as stored, without parsing.
            return itemId;
        }

        public string getBarcode()
        {
            return barcode;
        }

        public string getScannedBarcode()
        {
            return scannedBarcode;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(itemId);
            serializer.WriteString(barcode);
            serializer.WriteString(scannedBarcode);
            serializer.WriteString(description);
            // The sample list is written last, so Deserialize reads the four strings first and
            // then the list.
            serializer.WriteSerializableList(samples, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            itemId = deserializer.ReadString();
            barcode = deserializer.ReadString();
            scannedBarcode = deserializer.ReadString();
            description = deserializer.ReadString();
            samples = deserializer.ReadDeserializableList<UnattachedSample>();
        }
    }
}
