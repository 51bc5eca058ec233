using System;

namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// Data regarding the validation of the order
    /// </summary>
    public class ValidationContract
    {
        /// <summary>
        /// Details of all the validations done on the order
        /// </summary>
        public ValidationDetailsContract[] details { get; set; }

        /// <summary>
        /// Details of last validation made
        /// </summary>
        public ValidationDetailsContract lastValidation { get; set; }

        /// <summary>
        /// The number of validations that were performed on current order.
        /// </summary>
        public int numberOfValidations { get; set; }

        /// <summary>
        /// Action taken to overcome the validation process
        /// </summary>
        public ActionContract validationOverride { get; set; }


        public ValidationContract() { }

        public ValidationContract(ValidationDetailsContract[] details, ValidationDetailsContract lastValidation, int numberOfValidations, ActionContract validationOverride)
        {
            this.details = details;
            this.lastValidation = lastValidation;
            this.numberOfValidations = numberOfValidations;
            this.validationOverride = validationOverride;
        }
    }
}
