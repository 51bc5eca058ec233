/*
 * Validation outcomes, member for member the same as ValidationReasonContract, numbered 0 to 20.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ValidationReason
    {
        /// <summary>
        /// At 0, Unknown is what an unassigned field of this type holds; ClientUnknown is 20.
        /// </summary>
        Unknown,
        Okay,
        ScaleOverWeight,
        ScaleUnderWeight,
        ScaleZeroWeight,
        ScaleNoWeight,
        NoCartWeight,
        ItemWeightMissing,
        ItemWeightMissingValidationOverWeight,
        ItemWeightMissingValidationUnderWeight,
        ValidationOverWeight,
        ValidationUnderWeight,
        ItemNotFound,
        SystemSeesNonScannedItemsInCart,
        VisualValidationInternalError,
        ImageNotFound,
        ShoppingPatternsValidationInternalError,
        ScaleUnstable,
        ScaleUnreachable,
        ValidationDataMissing,
        ClientUnknown // Default
    }
}
