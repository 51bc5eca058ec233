/*
 * A weight sample with a barcode and an optional sampler id, serialized as a double, a string and
 * a long.
 */
namespace Shared.MivaLin.Model
{
    public class UnattachedSample : ISerializable, IDeserializable<UnattachedSample>
    {
        public double weight { get; set; }
        public string barcode { get; set; }
        public long? samplerId { get; set; }

        public UnattachedSample()
        {
        }

        public UnattachedSample(double weight, string barcode, long samplerId)
        {
            this.weight = weight;
            this.barcode = barcode;
            this.samplerId = samplerId;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(weight);
            serializer.WriteString(barcode);
            // A missing samplerId is written as -1.
            serializer.WriteLong(samplerId ?? -1);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            weight = deserializer.ReadDouble();
            barcode = deserializer.ReadString();
            long loadedSamplerId = deserializer.ReadLong();
            // Any negative value leaves samplerId as it was, so -1 comes back as null on a fresh
            // instance; a real negative id would also come back null.
            if (loadedSamplerId >= 0)
                samplerId = loadedSamplerId;
        }
    }
}
