/*
 * Lists the ways a sample is added; MANUAL and manual are aliases of Manual, while SCALE,
 * wifiScale and FORM all share Scale's value.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum AddSampleOptionType
    {
        Manual, Scale, ClientUnknown,
        MANUAL = Manual,
        manual = Manual,
        SCALE = Scale,
        wifiScale = Scale,
        FORM = Scale
    }
}
