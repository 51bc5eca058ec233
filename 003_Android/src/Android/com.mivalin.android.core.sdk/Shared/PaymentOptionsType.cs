/*
 * Payment options numbered as in PaymentOptionsTypeContract up to ClientUnknown (9), plus EziSwipe
 * at 10, which the contract lacks.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum PaymentOptionsType
    {
        CreditCard,
        Cashier,
        AliPay,
        WeChat,
        ICBC,
        DigitalWallet,
        OTH,
        PaymentTower,
        Etisalat,
        ClientUnknown, // Default
        EziSwipe
    }
}
