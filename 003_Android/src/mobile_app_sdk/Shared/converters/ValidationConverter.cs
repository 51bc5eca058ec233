/*
 * Converts a validation result between contract and model forms. The current details and the last
 * validation both go through one ValidationDetailsConverter, and the number of validations is
 * copied unchanged. The validation override goes through an ActionConverter, and both child
 * converters are built once in the constructor. A null input gives null in either direction.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationConverter
    {
        private ValidationDetailsConverter validationDetailsConverter;
        private ActionConverter actionConverter;

        /// <summary>
        /// Building this converter also builds the nested chain under ValidationDetailsConverter,
        /// down to the scale error converter, so reusing one instance avoids rebuilding that chain.
        /// </summary>
        public ValidationConverter()
        {
            this.validationDetailsConverter = new ValidationDetailsConverter();
            this.actionConverter = new ActionConverter();
        }

        public Validation Convert(ValidationContract validationContract)
        {
            if (validationContract == null)
            {
                return null;
            }
            return new Validation(validationDetailsConverter.Convert(validationContract.details),
                                  validationDetailsConverter.Convert(validationContract.lastValidation),
                                  validationContract.numberOfValidations,
                                  actionConverter.convert(validationContract.validationOverride));
        }

        public ValidationContract Convert(Validation validation)
        {
            if (validation == null)
            {
                return null;
            }
            return new ValidationContract(validationDetailsConverter.Convert(validation.details),
                                          validationDetailsConverter.Convert(validation.lastValidation), validation.numberOfValidations,
                                          actionConverter.convert(validation.validationOverride));
        }
    }
}
