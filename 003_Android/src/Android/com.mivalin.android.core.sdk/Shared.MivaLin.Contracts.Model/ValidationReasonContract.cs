/*
 * Lists validation outcomes for JSON contracts; its 21 members match ValidationReason in name and
 * order, so the numbers agree.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ValidationReasonContract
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
