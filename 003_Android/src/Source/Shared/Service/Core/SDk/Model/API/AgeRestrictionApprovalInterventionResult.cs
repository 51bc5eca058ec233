/*
 * Operator-approval result that adds an age, sorts by it descending, and appends it after the base
 * fields in saved state.
 */
using System;

namespace Shared
{
    public class AgeRestrictionApprovalInterventionResult : OperatorApprovalInterventionResult
    {
        public Double age { get; set; }

        public AgeRestrictionApprovalInterventionResult() { }

        public AgeRestrictionApprovalInterventionResult(double age)
        {
            this.age = age;
        }

        /// <summary>
        /// Null or non-matching objects compare as equal. A larger age sorts first: with this.age
        /// 18 and other.age 21 the result is 1, so this item goes after. Equal ages return -1.
        /// </summary>
        public override int CompareTo(Object obj)
        {
            if (obj == null || !(obj is AgeRestrictionApprovalInterventionResult))
            {
                return 0;
            }

            AgeRestrictionApprovalInterventionResult other = (AgeRestrictionApprovalInterventionResult)obj;

            if (this.age < other.age)
            {
                return 1;
            }

            return -1;
        }

        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteDouble(age);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            age = deserializer.ReadDouble();
        }
    }
}
