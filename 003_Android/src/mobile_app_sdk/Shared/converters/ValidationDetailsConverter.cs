/*
 * Converts validation details between contract and model forms, either singly or as arrays. One
 * detail bundles a probability, a success flag, possibly missing items and categories, validator
 * results, validation data and a status. Each nested part goes to its own child converter, created
 * once in the constructor. Unlike the list converters, the array overloads keep both length and
 * position.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationDetailsConverter
    {
        private GuessedItemConverter guessedItemConverter;
        private GuessedCategoryConverter guessedCategoryConverter;
        private ValidationDataConverter validationDataConverter;
        private ValidationStatusConverter validationStatusConverter;
        private ValidatorResultConverter validatorResultConverter;

        /// <summary>
        /// All five child converters are built once here and reused on every call, and
        /// ValidationDataConverter in turn builds its own scale response converter.
        /// </summary>
        public ValidationDetailsConverter()
        {
            this.guessedItemConverter = new GuessedItemConverter();
            this.guessedCategoryConverter = new GuessedCategoryConverter();
            this.validationDataConverter = new ValidationDataConverter();
            this.validationStatusConverter = new ValidationStatusConverter();
            this.validatorResultConverter = new ValidatorResultConverter();
        }

        /// <summary>
        /// The output array has the same length as the input, and slot i holds the conversion of
        /// input slot i. A null entry therefore stays a null slot; for example, [a, null] becomes
        /// [A, null].
        /// </summary>
        public ValidationDetails[] Convert(ValidationDetailsContract[] validationDetailsContracts)
        {
            if (validationDetailsContracts == null)
            {
                return null;
            }
            ValidationDetails[] validationDetails = new ValidationDetails[validationDetailsContracts.Length];
            for (int i = 0; i < validationDetailsContracts.Length; i++)
            {
                validationDetails[i] = Convert(validationDetailsContracts[i]);
            }
            return validationDetails;
        }

        /// <summary>
        /// The reverse direction has the same shape: one output slot per input slot, with nulls
        /// kept in place.
        /// </summary>
        public ValidationDetailsContract[] Convert(ValidationDetails[] validationDetailsList)
        {
            if (validationDetailsList == null)
            {
                return null;
            }
            ValidationDetailsContract[] validationDetailsContracts = new ValidationDetailsContract[validationDetailsList.Length];
            for (int i = 0; i < validationDetailsList.Length; i++)
            {
                validationDetailsContracts[i] = Convert(validationDetailsList[i]);
            }
            return validationDetailsContracts;
        }

        public ValidationDetails Convert(ValidationDetailsContract validationDetailsContract)
        {
            if (validationDetailsContract == null)
            {
                return null;
            }
            // Probability and the success flag are copied unchanged, and each nested value is
            // handed to its own child converter. Arguments are passed by position, so this order
            // must match the ValidationDetails constructor.
            return new ValidationDetails(validationDetailsContract.probability,
                                         validationDetailsContract.isSuccessfull,
                                         guessedItemConverter.Convert(validationDetailsContract.possibleMissingItems),
                                         guessedCategoryConverter.Convert(validationDetailsContract.possibleMissingCategories),
                                         validatorResultConverter.Convert(validationDetailsContract.validatorResults),
                                         validationDataConverter.Convert(validationDetailsContract.validationData),
                                         validationStatusConverter.Convert(validationDetailsContract.status));
        }

        public ValidationDetailsContract Convert(ValidationDetails validationDetails)
        {
            if (validationDetails == null)
            {
                return null;
            }
            return new ValidationDetailsContract(validationDetails.probability,
                                                 validationDetails.isSuccessfull,
                                                 guessedItemConverter.Convert(validationDetails.possibleMissingItems),
                                                 validationDataConverter.Convert(validationDetails.validationData),
                                                 validationStatusConverter.Convert(validationDetails.status));
        }
    }
}
