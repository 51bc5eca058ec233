/*
 * Holds one sample record (weight, sampler, item, outlier flag and update time) and writes or
 * reads it through the serializer interfaces in one fixed field order. The update time is kept as
 * a UTC DateTime. It is exposed as whole milliseconds since the Unix epoch, and absent ids are
 * written as -1.
 */
using System;

namespace Shared
{
    public class Sample : ISerializable, IDeserializable<Sample>
    {
        public long? id { get; set; }
        public double weight { get; set; }
        public long? samplerId { get; set; }
        public string itemId { get; set; }
        public bool outlier { get; set; }
        /// <summary>
        /// Starts at the epoch, so lastUpdateTime reads 0 until a time is set.
        /// </summary>
        public DateTime? cUpdateTime { get; private set; } = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public Sample()
        {
        }

        /// <summary>
        /// Passing null for lastUpdateTime keeps the epoch default, because the property setter
        /// ignores null.
        /// </summary>
        public Sample(long? id, double weight, long? samplerId, string itemId, bool outlier, long? lastUpdateTime)
        {

            this.id = id;
            this.weight = weight;
            this.samplerId = samplerId;
            this.itemId = itemId;
            this.outlier = outlier;
            this.lastUpdateTime = lastUpdateTime;
        }

        public bool selectedForDeletion { get; set; }

        public long? lastUpdateTime
        {
            get
            {
                // Example: an update time of 1970-01-01 00:00:01.5 UTC gives 1500; the cast to
                // long drops any fraction of a millisecond.
                return cUpdateTime.HasValue ? (long?)(long)(cUpdateTime.Value - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds : null;
            }
            set
            {
                // Null is ignored rather than stored, so an existing time cannot be cleared
                // through this property.
                if (!value.HasValue)
                    return;
                this.setUpdateTime(value.Value);
            }
        }

        private void setUpdateTime(long ms)
        {
            cUpdateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms);
        }

        /// <summary>
        /// The write order here must match the read order in Deserialize field for field; null ids
        /// and a null time are written as -1.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id ?? -1L);
            serializer.WriteDouble(this.weight);
            serializer.WriteLong(samplerId ?? -1L);
            serializer.WriteString(this.itemId);
            serializer.WriteBoolean(this.outlier);
            serializer.WriteBoolean(this.selectedForDeletion);
            serializer.WriteLong(lastUpdateTime ?? -1L);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            long readId = deserializer.ReadLong();
            // Only non-negative ids are restored, so the -1 marker leaves id as null.
            if (readId >= 0L)
                this.id = readId;
            this.weight = deserializer.ReadDouble();
            long readSamplerId = deserializer.ReadLong();
            // The sampler id needs a value above zero, so both -1 and 0 leave samplerId null.
            if (readSamplerId > 0L)
                this.samplerId = readSamplerId;
            this.itemId = deserializer.ReadString();
            this.outlier = deserializer.ReadBoolean();
            this.selectedForDeletion = deserializer.ReadBoolean();
            // Consumes the trailing timestamp so the read position stays in step with Serialize;
            // the value is not assigned.
            deserializer.ReadLong();
        }
    }
}
