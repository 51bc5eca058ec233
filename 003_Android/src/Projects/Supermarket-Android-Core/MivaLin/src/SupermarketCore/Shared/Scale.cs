/*
 * Describes a scale by its id, last reading, weight bounds and error, and serializes these five
 * values in a fixed order.
 */
namespace Shared {
    public class Scale : ISerializable, IDeserializable<Scale> {
        public long id { get; set; }

        public double lastWeight { get; set; }

        public double maxWeight { get; set; }

        public double minWeight { get; set; }

        public double error { get; set; }

        public Scale() {
        }

        public Scale(long id, double lastWeight, double maxWeight, double minWeight, double error) {
            this.id = id;
            this.lastWeight = lastWeight;
            this.maxWeight = maxWeight;
            this.minWeight = minWeight;
            this.error = error;
        }

        #region [SERIALIZE]
        /// <summary>
        /// Deserialize must read the same five values in this order, a long and then four doubles,
        /// or values shift into the wrong properties.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteLong(id);
            serializer.WriteDouble(lastWeight);
            serializer.WriteDouble(maxWeight);
            serializer.WriteDouble(minWeight);
            serializer.WriteDouble(error);
        }

        public void Deserialize(IDeserializer deserializer) {
            id = deserializer.ReadLong();
            lastWeight = deserializer.ReadDouble();
            maxWeight = deserializer.ReadDouble();
            minWeight = deserializer.ReadDouble();
            error = deserializer.ReadDouble();
        }
        #endregion
    }
}
