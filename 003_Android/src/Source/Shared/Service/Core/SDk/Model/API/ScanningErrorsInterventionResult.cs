/*
 * Intervention result carrying a list of product scanning errors, which is saved after all the
 * shared base fields.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public class ScanningErrorsInterventionResult : AbstractInterventionResult
    {
        public List<ProductScanningError> productScanningErrors { get; set; }

        public ScanningErrorsInterventionResult() { }

        public ScanningErrorsInterventionResult(List<ProductScanningError> productScanningErrors)
        {
            this.productScanningErrors = productScanningErrors;
        }

        /// <summary>
        /// The list follows every base field, so Deserialize must call base first; a null list is
        /// handed to the serializer unchanged.
        /// </summary>
        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteSerializableList<ProductScanningError>(productScanningErrors, flags);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            productScanningErrors = deserializer.ReadDeserializableList<ProductScanningError>();
        }
    }
}
