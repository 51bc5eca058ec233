/*
 * Base for validator outcomes: probability, score, status and reason, serialized in a fixed order
 * of two doubles then two enums. The four subclasses add no members and reuse this logic
 * unchanged, so they differ only in type.
 */
namespace Shared.MivaLin.Model.InterventionReports.Validations
{
    public abstract class ValidatorResult : ISerializable, IDeserializable<ValidatorResult>
    {
        public double probability { get; set; }
        public double score { get; set; }
        public ValidationStatus status { get; set; }
        public ValidationReason validationReason { get; set; }

        /// <summary>
        /// Virtual so a subclass can append its own fields after calling the base; Deserialize must
        /// mirror that order.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(probability);
            serializer.WriteDouble(score);
            serializer.WriteEnum(status);
            serializer.WriteEnum(validationReason);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            probability = deserializer.ReadDouble();
            score = deserializer.ReadDouble();
            status = deserializer.ReadEnum<ValidationStatus>();
            validationReason = deserializer.ReadEnum<ValidationReason>();
        }
    }

    public class MissingValidatorResult : ValidatorResult
    {
    }

    public class ShoppingPatternsValidatorResult : ValidatorResult
    {
    }

    public class TrustLevelValidatorResult : ValidatorResult
    {
    }

    public class WeightDataExtenderValidatorResult : ValidatorResult
    {
    }
}
