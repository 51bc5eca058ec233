/*
 * Wire form of barcode entry reasons: ORDER 0, RECOMMENDATION 1, OPERATOR 2 and ClientUnkown 3.
 * The first three match BarcodeEntryReason.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum BarcodeEntryReasonContract
    {
        ORDER,
        RECOMMENDATION,
        OPERATOR,
        ClientUnkown // Default
    }
}
