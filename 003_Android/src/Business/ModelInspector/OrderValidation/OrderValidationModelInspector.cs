/*
 * Picks the validation reason to show for the current order. A persisted attempts-exceeded flag
 * wins outright. Otherwise the reason comes from the first Gaussian validator result of the
 * order's last validation. Over-weight and under-weight map to their own reasons, and every other
 * case falls back to ApproachAttendant.
 */
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.InterventionReports.Validations;
using Shared.MivaLin.Views;

 namespace Shared
{
    public class OrderValidationModelInspector : BaseLifecycleModelInspector, IOrderValidationModelInspector
    {
        public bool validationAttemptsExceeds { get; set; }

        public EwpsValidationReason getValidationReason()
        {
            // Checked before any validator result, so once the flag is set, results are ignored
            // until clear resets it.
            if (validationAttemptsExceeds)
                return EwpsValidationReason.NumberOfValidationsExceeds;

            // The null-conditional chain gives null when the order has no validation or no last
            // validation, and that leads to ApproachAttendant just below.
            var results = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().validation?.lastValidation?.validatorResults;
            ValidatorResult gaussianResult = null;

            if (results == null || results.Count == 0)
                return EwpsValidationReason.ApproachAttendant;

            // Only the first Gaussian result is used; later ones are never looked at.
            foreach (ValidatorResult result in results)
            {
                if (result is GaussianValidatorResult)
                {
                    gaussianResult = result;
                    break;
                }
            }

            // When no Gaussian result was found, the switch value is null and matches no case, so
            // control reaches the ApproachAttendant return.
            switch (gaussianResult?.validationReason)
            {
                case ValidationReason.ValidationOverWeight: 
                    return EwpsValidationReason.ValidationOverWeight;
                case ValidationReason.ValidationUnderWeight: 
                    return EwpsValidationReason.ValidationUnderWeight;
            }
            return EwpsValidationReason.ApproachAttendant;
        }

        public void clear()
        {
            validationAttemptsExceeds = false;
        }

        /// <summary>
        /// Reads the single boolean that OnSaveState writes, so both must change together.
        /// </summary>
        protected override void OnRestoreState(IDeserializer deserializer)
        {
            validationAttemptsExceeds = deserializer.ReadBoolean();
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(validationAttemptsExceeds);
        }
    }
}
