/*
 * Scale errors numbered 0 to 4 like ScaleErrorContract, but without its JsonConverter attribute.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    public enum ScaleError
    {
        ScaleUnstable,
        ScaleOverWeight,
        ScaleUnreachable,
        ScaleZeroWeight,
        ClientUnknown // Default
    }
}
