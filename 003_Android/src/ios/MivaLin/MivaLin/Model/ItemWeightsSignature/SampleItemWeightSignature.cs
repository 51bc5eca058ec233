/*
 * Extends the item weight signature header with a list of Sample entries. Serialize and
 * Deserialize handle the header fields through the base class first and then the sample list, so
 * writes and reads follow the same order. The parameterless constructor leaves samples null until
 * a setter or Deserialize fills it.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared
{
    public class SampleItemWeightSignature : ItemWeightSignatureHeader
    {

        public List<Sample> samples
        {
            get;
            set;
        }

        public SampleItemWeightSignature()
        {
        }


        public SampleItemWeightSignature(string id, SmartBarcode barcode, string description, int validSamplesCount, double avgWeight, double stdDev, List<Sample> samples) : base(id, barcode, description, validSamplesCount, avgWeight, stdDev)
        {
            this.samples = samples;
        }

        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteSerializableList(this.samples, flags);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            this.samples = deserializer.ReadDeserializableList<Sample>();
        }
    }
}
