/*
 * Wire form of order states, Active 0 to ClientUnknown 11, the same numbers as the first twelve
 * OrderStatus values.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum OrderStatusContract
    {
        Active,
        Paid,
        Cancelled,
        Expired,
        Purged,
        Locked,
        Pending,
        DevNull,
        Validated,
        Released,
        Unknown,
        ClientUnknown  // Default
    }
}
