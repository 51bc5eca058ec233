/*
 * Wire form of validation status: PASSED 0, FAILED 1, SKIPPED 2 and ClientUnknown 3, as in
 * ValidationStatus.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ValidationStatusContract
    {
        PASSED,
        FAILED,
        SKIPPED,
        ClientUnknown  // Default
    }
}
