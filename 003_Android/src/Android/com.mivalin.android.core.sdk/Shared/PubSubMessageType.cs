/*
 * Pub/sub message kinds: OrderPushed 0, OrderPaid 1, OverrideValidation 2, CommandDevice 3,
 * ClientUnknown 4.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum PubSubMessageType
    {
        OrderPushed,
        OrderPaid,
        OverrideValidation,
        CommandDevice,
        ClientUnknown  // Default
    }
}
