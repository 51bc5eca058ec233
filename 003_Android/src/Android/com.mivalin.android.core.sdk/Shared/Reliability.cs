/*
 * Item reliability levels numbered 0 to 4 as in ReliabilityContract; FULLY_RELIABLE is an alias of
 * PERFECT (2).
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum Reliability
    {
        NONE,
        LIMITED,
        PERFECT,
        WEIGHTED,
        ClientUnknown, // Default
        FULLY_RELIABLE = PERFECT
    }
}
