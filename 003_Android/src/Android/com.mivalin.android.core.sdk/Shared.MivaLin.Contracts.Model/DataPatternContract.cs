/*
 * Lists barcode data patterns for JSON contracts, from Item at 0 to Manager_Approval at 4, with
 * ClientUnknown at 5.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum DataPatternContract
    {
        Item,
        Cart,
        Wave,
        Order,
        Manager_Approval,
        ClientUnknown, // Default
    }
}
