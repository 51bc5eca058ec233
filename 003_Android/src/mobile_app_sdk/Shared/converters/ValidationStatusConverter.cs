/*
 * Maps validation status between the contract and model enums in both directions. Nullable
 * overloads pass null through and unwrap any other value into the switching overloads. PASSED,
 * FAILED, SKIPPED and ClientUnknown map by name, and anything else becomes ClientUnknown.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationStatusConverter
    {
        /// <summary>
        /// A null input stays null, so callers can tell an absent status apart from ClientUnknown.
        /// </summary>
        public ValidationStatus? Convert(ValidationStatusContract? validationStatusContract)
        {
            if (validationStatusContract == null)
            {
                return null;
            }

            // Casting to the non-nullable enum selects the switching overload; without the cast,
            // the call would bind back to this nullable overload and recurse forever.
            return Convert((ValidationStatusContract)validationStatusContract);
        }

        public ValidationStatusContract? Convert(ValidationStatus? validationStatus)
        {
            if (validationStatus == null)
            {
                return null;
            }

            return Convert((ValidationStatus)validationStatus);
        }

        public ValidationStatus Convert(ValidationStatusContract validationStatusContract)
        {
            switch (validationStatusContract)
            {
                case ValidationStatusContract.PASSED:
                    {
                        return ValidationStatus.PASSED;
                    }
                case ValidationStatusContract.FAILED:
                    {
                        return ValidationStatus.FAILED;
                    }
                case ValidationStatusContract.SKIPPED:
                    {
                        return ValidationStatus.SKIPPED;
                    }
                case ValidationStatusContract.ClientUnknown:
                    {
                        return ValidationStatus.ClientUnknown;
                    }
                // An undefined contract value, such as a number cast to the enum that has no name,
                // lands here and becomes ClientUnknown instead of throwing.
                default:
                    return ValidationStatus.ClientUnknown;
            }
        }

        public ValidationStatusContract Convert(ValidationStatus validationStatus)
        {
            switch (validationStatus)
            {
                case ValidationStatus.PASSED:
                    {
                        return ValidationStatusContract.PASSED;
                    }
                case ValidationStatus.FAILED:
                    {
                        return ValidationStatusContract.FAILED;
                    }
                case ValidationStatus.SKIPPED:
                    {
                        return ValidationStatusContract.SKIPPED;
                    }
                case ValidationStatus.ClientUnknown:
                    {
                        return ValidationStatusContract.ClientUnknown;
                    }
                // The reverse fallback matches, so an unlisted model status is sent as
                // ClientUnknown and reads back as ClientUnknown.
                default:
                    return ValidationStatusContract.ClientUnknown;
            }
        }
    }
}
