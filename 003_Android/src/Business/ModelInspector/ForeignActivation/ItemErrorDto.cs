/*
 * Holds one item error tied to a scanned barcode, together with its message, description, image
 * name, numeric code, item id and a handled flag. It also acts as an item-type product parameter
 * provider, where only getBarcode returns data and the other getters return null. Equality and
 * hashing look only at the barcode. Serialize writes the fields in a fixed order, and Deserialize
 * reads them back in that same order.
 */
using com.mivalin.devices.api;
using System;

namespace Shared
{
    public class ItemErrorDto : IProductParamsProvider, ISerializable , IDeserializable<ItemErrorDto>
    {
        public SmartBarcode barcode { get; set; }
        public string error { get; set; }
        public string description { get; set; }
        public string imageName { get; set; }
        /// <summary>
        /// Derived on each read: an imageName of "warning" gives "warning.png", and a null
        /// imageName gives ".png".
        /// </summary>
        public String imageFullName { get => imageName + ".png";  }
        public int errorCode { get; set;  }
        public string itemId { get; set; }
        
        /// <summary>
        /// The full constructor always starts this as false; it is carried through serialization as
        /// the last field.
        /// </summary>
        public bool handled { get; set; }

        public ItemErrorDto()
        {
        }

        public ItemErrorDto(SmartBarcode barcode, string error, string description, string imageName, int errorCode, string itemId)
        {
            this.barcode = barcode;
            this.error = error;
            this.description = description;
            this.imageName = imageName;
            this.errorCode = errorCode;
            this.itemId = itemId;
            handled = false;
        }

        /// <summary>
        /// Only the barcode is compared, so two errors on the same barcode with different messages
        /// or codes count as equal; GetHashCode uses the same single field so hashed collections
        /// stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ItemErrorDto other && other.barcode == barcode;
        }

        public override int GetHashCode()
        {
            // A null barcode hashes to 0.
            return barcode?.GetHashCode() ?? 0;
        }

        public ProductType productType => ProductType.Item;

        public string getIconName()
        {
            return null;
        }

        public string getId()
        {
            return null;
        }

        public string getBarcode()
        {
            return barcode.Data;
        }

        public string getScannedBarcode()
        {
            return null;
        }

        /// <summary>
        /// Each field written here must be read at the same position in Deserialize; adding,
        /// removing or reordering a field on one side only misaligns every value read after it.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteSerializable(barcode, flags);
            serializer.WriteString(error);
            serializer.WriteString(description);
            serializer.WriteString(imageName);
            serializer.WriteInt(errorCode);
            serializer.WriteString(itemId);
            serializer.WriteBoolean(handled);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            barcode = deserializer.ReadDeserializable<SmartBarcode>();
            error = deserializer.ReadString();
            description = deserializer.ReadString();
            imageName = deserializer.ReadString();
            errorCode = deserializer.ReadInt();
            itemId = deserializer.ReadString();
            handled = deserializer.ReadBoolean();
        }
    }
}
