using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// Details of validation done on order
    /// </summary>
    public class ValidationDetailsContract
    {
        /// <summary>
        /// Probability of the order being a suspect. 0.0 if certain of no suspect, 1.0 if certain of suspect
        /// </summary>
        public double probability { get; set; }

        /// <summary>
        /// Determines whether the validation was succesful (false means it was a suspect)
        /// </summary>
        public bool isSuccessfull { get; set; }

        /// <summary>
        /// List of missing items that may have been forgotten to be scanned by the user
        /// </summary>
        public List<GuessedItemContract> possibleMissingItems { get; set; }

        /// <summary>
        /// List of possibly missing categories that may have been forgotten to be scanned by the user
        /// </summary>
        public List<GuessedCategoryContract> possibleMissingCategories { get; set; }

        /// <summary>
        /// information related to validation as done in validators
        /// </summary>
        public List<ValidationDataContract> validationData { get; set; }

        /// <summary>
        /// Status of the order validation
        /// </summary>
        public ValidationStatusContract? status { get;set; }

        public List<ValidatorResultContract> validatorResults { get; set; }

        public ValidationDetailsContract() { }

        public ValidationDetailsContract(double probability, bool isSuccessfull, List<GuessedItemContract> possibleMissingItems,
                                         List<ValidationDataContract> validationData, ValidationStatusContract? status)
        {
            this.probability = probability;
            this.isSuccessfull = isSuccessfull;
            this.possibleMissingItems = possibleMissingItems;
            this.validationData = validationData;
            this.status = status;
        }
    }
}
