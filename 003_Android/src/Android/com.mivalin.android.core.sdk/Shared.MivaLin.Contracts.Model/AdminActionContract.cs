/*
 * Lists admin actions for JSON contracts; a field of this type that is never assigned holds View
 * (0).
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum AdminActionContract
    {
        View,
        Edit,
        ClientUnknown  // Default
    }
}
