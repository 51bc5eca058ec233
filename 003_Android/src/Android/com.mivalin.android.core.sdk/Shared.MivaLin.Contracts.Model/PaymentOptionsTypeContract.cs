/*
 * Lists payment options for JSON contracts. CreditCard through Etisalat take 0 to 8 and
 * ClientUnknown takes 9, the same numbers as in PaymentOptionsType.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
	[JsonConverter(typeof(EnumJsonConverter))]
	public enum PaymentOptionsTypeContract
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
        ClientUnknown  // Default
    }
}
