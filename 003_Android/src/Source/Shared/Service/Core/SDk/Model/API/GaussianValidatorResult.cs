/*
 * Validator result that extends the base layout with gross weight, real weight and standard
 * deviation, appended after the base fields.
 */
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.InterventionReports.Validations;

namespace Shared
{
    public class GaussianValidatorResult : ValidatorResult
    {
        public double grossWeight { get; set; }
        public double realWeight { get; set; }
        public double stdDev { get; set; }

        public GaussianValidatorResult() { }

        public GaussianValidatorResult(double grossWeight, double realWeight, double stdDev)
        {
            this.grossWeight = grossWeight;
            this.realWeight = realWeight;
            this.stdDev = stdDev;
        }

        /// <summary>
        /// Writes the base fields first, then the three doubles in constructor order. Deserialize
        /// must read them back in the same order, or the weights are swapped.
        /// </summary>
        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteDouble(grossWeight);
            serializer.WriteDouble(realWeight);
            serializer.WriteDouble(stdDev);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            grossWeight = deserializer.ReadDouble();
            realWeight = deserializer.ReadDouble();
            stdDev = deserializer.ReadDouble();
        }
    }
}
