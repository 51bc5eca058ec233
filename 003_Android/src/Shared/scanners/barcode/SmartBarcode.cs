/*
 * A barcode's data string and symbology, serialized in a fixed order and compared by value.
 */
using System;
using Shared;

namespace com.mivalin.devices.api
{

    public class SmartBarcode : ISerializable, IDeserializable<SmartBarcode>
    {
        public BarcodeType BarcodeType { get; set; }
        public string Data { get; set; }

        public SmartBarcode() { }

        public SmartBarcode(string data, BarcodeType barcodeType) {
            this.BarcodeType = barcodeType;
            this.Data = data;
        }

        public void Serialize(ISerializer serializer, int flags) {
            // BarcodeType is written before Data, and Deserialize must read them in that same
            // order.
            serializer.WriteEnum(this.BarcodeType);
            serializer.WriteString(this.Data);
        }

        public void Deserialize(IDeserializer deserializer) {
            this.BarcodeType = deserializer.ReadEnum<BarcodeType>();
            this.Data = deserializer.ReadString();
        }

        public override Boolean Equals(Object obj)
        {
            // This also returns false for null, since null is not a SmartBarcode.
            if (!(obj is SmartBarcode)) {
                return false;
            }

            SmartBarcode c = obj as SmartBarcode;
            // String == compares contents ordinally, so two barcodes with equal text and the same
            // type are equal, and two null Data values count as equal.
            if (c.Data == this.Data && this.BarcodeType == c.BarcodeType) {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes gives equal barcodes equal hashes; a null Data contributes 0,
            // which is consistent with Equals treating null data as matching.
            return (this.Data?.GetHashCode() ?? 0) ^ this.BarcodeType.GetHashCode();
        }
    }
}
