/*
 * Holds the weight statistics for a sampled item: its valid sample count, average weight and
 * standard deviation, along with id, barcode and description. It exposes these as an Item-type
 * IProductParamsProvider and writes and reads its fields through the serializer in one fixed
 * order.
 */
using com.mivalin.devices.api;

namespace Shared {
    public class ItemWeightSignatureHeader : IProductParamsProvider, ISerializable, IDeserializable<ItemWeightSignatureHeader> {
        public string id { get; set; }
        public SmartBarcode barcode { get; set; }
        public string description { get; set; }
        public int validSamplesCount { get; set; }
        public double avgWeight { get; set; }
        public double stdDev { get; set; }

        public ItemWeightSignatureHeader() {
        }

        public ItemWeightSignatureHeader(
            string id,
            SmartBarcode barcode,
            string description,
            int validSamplesCount,
            double avgWeight,
            double stdDev) {
            this.id = id;
            this.barcode = barcode;
            this.description = description;
            this.validSamplesCount = validSamplesCount;
            this.avgWeight = avgWeight;
            this.stdDev = stdDev;
        }

        public string getItemDescription() {
            // Returns the literal "samplingItemScanUnknownProduct" when description is null.
            return description ?? "samplingItemScanUnknownProduct";
        }

        #region IProductParamsProvider
        public ProductType productType => ProductType.Item;

        public string getIconName() {
            return null;
        }

        public string getId() {
            return id;
        }

        public string getBarcode() {
            // Reads Data from barcode, so barcode must be set before this is called.
            return barcode.Data;
        }

        public string getScannedBarcode() {
            return null;
        }
        #endregion

        #region ISerialize

        /// <summary>
        /// Writes id, barcode, description, count, average and deviation in that order; Deserialize
        /// must read them back in the same sequence.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags) {
            serializer.WriteString(id);
            serializer.WriteSerializable(barcode, flags);
            serializer.WriteString(description);
            serializer.WriteInt(validSamplesCount);
            serializer.WriteDouble(avgWeight);
            serializer.WriteDouble(stdDev);
        }

        /// <summary>
        /// Reads fields in the order Serialize wrote them; a subclass overriding either method has
        /// to keep both in step.
        /// </summary>
        public virtual void Deserialize(IDeserializer deserializer) {
            id = deserializer.ReadString();
            barcode = deserializer.ReadDeserializable<SmartBarcode>();
            description = deserializer.ReadString();
            validSamplesCount = deserializer.ReadInt();
            avgWeight = deserializer.ReadDouble();
            stdDev = deserializer.ReadDouble();
        }
        #endregion
    }
}
