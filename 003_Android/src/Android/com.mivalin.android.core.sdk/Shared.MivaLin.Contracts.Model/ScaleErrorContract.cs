/*
 * Lists scale errors for JSON contracts: ScaleUnstable 0 through ScaleZeroWeight 3, and
 * ClientUnknown 4, numbered as in ScaleError.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ScaleErrorContract
    {
        ScaleUnstable,
        ScaleOverWeight,
        ScaleUnreachable,
        ScaleZeroWeight,
        ClientUnknown // Default
    }
}
