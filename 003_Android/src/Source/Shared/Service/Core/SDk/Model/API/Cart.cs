/*
 * Models a cart with an optional id and type, a barcode, a weight and a store, and writes and
 * reads these fields through a serializer in one fixed order. A missing id or type travels as -1.
 * Equality compares only id and store.
 */
using System;
using Shared.MivaLin.Model;

namespace Shared
{
    public class Cart : ISerializable, IDeserializable<Cart>
    {
        public long? id { get; set; }

        public string barcode { get; set; }

        public double weight { get; set; }

        public Store store { get; set; }

        public CartType? type { get; set; }

        public Cart() { }

        public Cart(long? id, string barcode, double weight, Store store, CartType? type)
        {
            this.id = id;
            this.barcode = barcode;
            this.weight = weight;
            this.store = store;
            this.type = type;
        }

        public override bool Equals(Object other)
		{
            if(other != null && other is Cart)
            {
				Cart otherCart = (Cart)other;

                // Barcode, weight and type are ignored here, so two carts with null ids and equal
                // stores count as equal.
                return (this.id == otherCart.id && object.Equals(this.store, otherCart.store));
            }

            return false;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // Field order must match Deserialize, and a null id is written as -1.
            serializer.WriteLong(id ?? -1);
            serializer.WriteString(barcode);
            serializer.WriteDouble(weight);
            serializer.WriteSerializable(store, flags);
            serializer.WriteInt(type == null ? -1 : (int)type);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            long buffer_id = deserializer.ReadLong();
            // Any negative value, such as the -1 written for a null id, leaves id unchanged.
            if (buffer_id >= 0) id = buffer_id;
            barcode = deserializer.ReadString();
            weight = deserializer.ReadDouble();
            store = deserializer.ReadDeserializable<Store>();
            int buffer_type = deserializer.ReadInt();
            if (buffer_type >= 0) type = (CartType)buffer_type;
        }
    }
}
