/*
 * Converts validator result contracts into model ValidatorResult objects by testing the contract's
 * runtime subtype. The Gaussian subtype is tested first and is the only one that carries extra
 * fields: gross weight, real weight and standard deviation. The missing, shopping-pattern,
 * trust-level and weight-data-extender subtypes create empty results. After that, score,
 * probability, status and reason are copied onto whichever result was built. Status and reason go
 * through their own converters, both created in the constructor.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.InterventionReports.Validations;

namespace Shared.MivaLin.Contracts.Converters {
    public class ValidatorResultConverter {

        private ValidationReasonConverter validationReasonConverter;
        private ValidationStatusConverter validationStatusConverter;

        public ValidatorResultConverter() {
            validationReasonConverter = new ValidationReasonConverter();
            validationStatusConverter = new ValidationStatusConverter();
        }

        public List<ValidatorResult> Convert(List<ValidatorResultContract> validatorResultsContract) {
            // A null list gives null, and a null element adds a null entry, so the output count
            // always equals the input count.
            if (validatorResultsContract == null) {
                return null;
            }

            var validatorResults = new List<ValidatorResult>();
            foreach (var validatorResultContractItem in validatorResultsContract) {
                // Contracts of an unrecognised subtype also convert to null and stay in the list
                // as null entries.
                validatorResults.Add(Convert(validatorResultContractItem));
            }

            return validatorResults;
        }

        public ValidatorResult Convert(ValidatorResultContract validatorResultContract) {
            ValidatorResult validatorResult = null;

            if (validatorResultContract == null) {
                return validatorResult;
            }

            // The tests run in order and the first match wins; Gaussian is checked with as so its
            // weight fields can be read.
            var gaussianValidatorResultContract = validatorResultContract as GaussianValidatorResultContract;
            if (gaussianValidatorResultContract != null) {
                validatorResult = new GaussianValidatorResult(gaussianValidatorResultContract.grossWeight,
                    gaussianValidatorResultContract.realWeight, gaussianValidatorResultContract.stdDev);
            } else if (validatorResultContract is MissingValidatorResultContract) {
                validatorResult = new MissingValidatorResult();
            } else if (validatorResultContract is ShoppingPatternsValidatorResultContract) {
                validatorResult = new ShoppingPatternsValidatorResult();
            } else if (validatorResultContract is TrustLevelValidatorResultContract) {
                validatorResult = new TrustLevelValidatorResult();
            } else if (validatorResultContract is WeightDataExtenderValidatorResultContract) {
                validatorResult = new WeightDataExtenderValidatorResult();
            }

            // For a contract of an unrecognised subtype nothing was built, so the shared fields
            // are skipped and null is returned.
            if (validatorResult != null) {
                validatorResult.score = validatorResultContract.score;
                validatorResult.probability = validatorResultContract.probability;
                validatorResult.status = validationStatusConverter.Convert(validatorResultContract.status);
                // Each status and reason is translated by its converter; an unlisted reason, for
                // example, becomes Unknown.
                validatorResult.validationReason = validationReasonConverter.Convert(validatorResultContract.validationReason);
            }

            return validatorResult;
        }
    }
}
