/*
 * Records one scanning error (item id, scanned barcode, description and how many times it
 * occurred) and serializes it as three strings then an int.
 */
namespace Shared.MivaLin.Model
{
    public class ProductScanningError : ISerializable, IDeserializable<ProductScanningError>
    {
        public string itemId { get; set; }
        public string scannedBarcode { get; set; }
        public string description { get; set; }
        public int numOccurrences { get; set; }

        public ProductScanningError()
        {
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(itemId);
            serializer.WriteString(scannedBarcode);
            serializer.WriteString(description);
            serializer.WriteInt(numOccurrences);
        }

        /// <summary>
        /// Must read in the same order Serialize writes; ScanningErrorItemsToScannedItemsConverter
        /// uses numOccurrences as the quantity.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            itemId = deserializer.ReadString();
            scannedBarcode = deserializer.ReadString();
            description = deserializer.ReadString();
            numOccurrences = deserializer.ReadInt();
        }
    }
}
