/*
 * Wire form of item reliability: NONE 0 through WEIGHTED 3, and ClientUnknown 4, numbered as in
 * Reliability.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ReliabilityContract
    {
        NONE,
        LIMITED,
        PERFECT,
        WEIGHTED,
        ClientUnknown  // Default
    }
}
