/*
 * Maps validation reason contract values to the model's ValidationReason with the same names.
 * Every named reason has its own case. Unknown, ClientUnknown and any value without a case all
 * become Unknown, so an unrecognised reason never causes an error.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class ValidationReasonConverter {

        /// <summary>
        /// A contract value added without a case here falls through to Unknown, so every new reason
        /// needs its own case to keep its meaning.
        /// </summary>
        public ValidationReason Convert(ValidationReasonContract validationReasonContract) {
            switch (validationReasonContract) {
                // Image and item lookup failures stay distinct reasons.
                case ValidationReasonContract.ImageNotFound:
                    return ValidationReason.ImageNotFound;
                case ValidationReasonContract.ItemNotFound:
                    return ValidationReason.ItemNotFound;
                // The three weight-missing reasons are kept separate: plain missing, missing with
                // over-weight, and missing with under-weight.
                case ValidationReasonContract.ItemWeightMissing:
                    return ValidationReason.ItemWeightMissing;
                case ValidationReasonContract.ItemWeightMissingValidationOverWeight:
                    return ValidationReason.ItemWeightMissingValidationOverWeight;
                case ValidationReasonContract.ItemWeightMissingValidationUnderWeight:
                    return ValidationReason.ItemWeightMissingValidationUnderWeight;
                // Cart-weight and scale reasons follow, each mapped to the model value of the same
                // name.
                case ValidationReasonContract.NoCartWeight:
                    return ValidationReason.NoCartWeight;
                // Okay is a reason in its own right and is passed through like the error reasons.
                case ValidationReasonContract.Okay:
                    return ValidationReason.Okay;
                // Each scale state, from no weight to unreachable, unstable or zero weight, keeps
                // its own value.
                case ValidationReasonContract.ScaleNoWeight:
                    return ValidationReason.ScaleNoWeight;
                case ValidationReasonContract.ScaleOverWeight:
                    return ValidationReason.ScaleOverWeight;
                case ValidationReasonContract.ScaleUnderWeight:
                    return ValidationReason.ScaleUnderWeight;
                case ValidationReasonContract.ScaleUnreachable:
                    return ValidationReason.ScaleUnreachable;
                case ValidationReasonContract.ScaleUnstable:
                    return ValidationReason.ScaleUnstable;
                case ValidationReasonContract.ScaleZeroWeight:
                    return ValidationReason.ScaleZeroWeight;
                // Internal errors from shopping-pattern and visual validation stay separate, so
                // the two sources can still be told apart.
                case ValidationReasonContract.ShoppingPatternsValidationInternalError:
                    return ValidationReason.ShoppingPatternsValidationInternalError;
                case ValidationReasonContract.SystemSeesNonScannedItemsInCart:
                    return ValidationReason.SystemSeesNonScannedItemsInCart;
                case ValidationReasonContract.ValidationDataMissing:
                    return ValidationReason.ValidationDataMissing;
                // The over-weight and under-weight validation results are distinct from the
                // scale's over-weight and under-weight readings above.
                case ValidationReasonContract.ValidationOverWeight:
                    return ValidationReason.ValidationOverWeight;
                case ValidationReasonContract.ValidationUnderWeight:
                    return ValidationReason.ValidationUnderWeight;
                case ValidationReasonContract.VisualValidationInternalError:
                    return ValidationReason.VisualValidationInternalError;
                // The server's Unknown and the client-side ClientUnknown are merged into one model
                // value.
                case ValidationReasonContract.Unknown:
                case ValidationReasonContract.ClientUnknown:
                    return ValidationReason.Unknown;
                // Catches values outside the named ones, such as an undefined numeric cast, and
                // reports them as Unknown.
                default:
                    return ValidationReason.Unknown;
            }
        }
    }
}
