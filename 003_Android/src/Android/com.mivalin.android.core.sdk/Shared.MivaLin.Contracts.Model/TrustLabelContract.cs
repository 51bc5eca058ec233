/*
 * Wire form of trust labels: EXCELLENT 0 to NEW_USER 4, and ClientUnknown 5. TrustLabel puts
 * ClientUnknown at 6.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum TrustLabelContract
    {
        EXCELLENT,
        GOOD,
        AVERAGE,
        POOR,
        NEW_USER,
        ClientUnknown  // Default
    }
}
