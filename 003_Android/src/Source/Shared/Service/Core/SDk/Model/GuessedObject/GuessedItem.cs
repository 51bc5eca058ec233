/*
 * Guessed object for a scanned item that adds an item id, the scanned barcode and an action. It
 * exposes these through the product-parameters interface with a fixed item product type and no
 * icon. Its saved state is the base fields followed by those three values.
 */
using Shared.MivaLin.Model;
using com.mivalin.devices.api;

namespace Shared
{
    public class GuessedItem : GuessedObject, IProductParamsProvider, IDeserializable<GuessedItem>
    {
        public string itemId { get; set; }

        public SmartBarcode scannedBarcode { get; set; }

        public GuessedItemAction action { get; set; }
        
        public GuessedItem() { }

        public GuessedItem(string description, long existingQuantity, string itemId, SmartBarcode scannedBarcode, GuessedItemAction action) :
            base(description, existingQuantity)
        {
            this.itemId = itemId;
            this.scannedBarcode = scannedBarcode;
            this.action = action;
        }

        public ProductType productType
        {
            get { return ProductType.Item; }
        }

        public string getIconName()
        {
            return null;
        }

        public string getBarcode()
        {
            // Throws when scannedBarcode is null, and getScannedBarcode, which delegates here,
            // behaves the same.
            return scannedBarcode.Data;
        }

        public string getId()
        {
            return itemId;
        }

        public string getScannedBarcode()
        {
            return this.getBarcode();
        }

        /// <summary>
        /// The base fields come first, then the id, barcode and action. Deserialize reads them in
        /// the same order.
        /// </summary>
        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteString(itemId);
            serializer.WriteSerializable(scannedBarcode, flags);
            serializer.WriteEnum(action);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            itemId = deserializer.ReadString();
            scannedBarcode = deserializer.ReadDeserializable<SmartBarcode>();
            action = deserializer.ReadEnum<GuessedItemAction>();
        }
    }
}
