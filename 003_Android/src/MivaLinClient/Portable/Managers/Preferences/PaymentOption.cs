/*
 * Wraps one payment option type and derives its localization title key and image file name from
 * that type. Only the type itself is serialized.
 */
using Shared.MivaLin.Model;

namespace Shared
{
	public class PaymentOption : ISerializable, IDeserializable<PaymentOption>
	{
		public PaymentOptionsType paymentOptionsType { get; set; }

		/// <summary>
		/// Any type without a mapping returns an empty key, so imageName becomes ".png".
		/// </summary>
		public string titleKey {
			get {
				switch (paymentOptionsType) {
				case PaymentOptionsType.CreditCard: return "paymentOptionCreditCard";
				case PaymentOptionsType.Cashier: return "paymentOptionCashier";
				case PaymentOptionsType.AliPay: return "paymentOptionAlipay";
				case PaymentOptionsType.WeChat: return "paymentOptionWeChat";
				case PaymentOptionsType.ICBC: return "paymentOptionICBC";
				case PaymentOptionsType.DigitalWallet: return "paymentOptionDigitalWallet";
				case PaymentOptionsType.OTH: return "paymentOptionOTH";
				case PaymentOptionsType.PaymentTower: return "paymentOptionPaymentTower";
                case PaymentOptionsType.Etisalat: return "paymentOptionEtisalat";
                default: return "";
				}
			}
			// Assignments are ignored, so the key always follows paymentOptionsType.
			private set { }
		}

		public string imageName {
			get { return titleKey + ".png"; }
			private set { }
		}

		public PaymentOption ()
		{

		}

		public PaymentOption(PaymentOptionsType paymentOptionsType){
			this.paymentOptionsType = paymentOptionsType;
		}

		/// <summary>
		/// Only the enum is written; the title key and image name are rebuilt from it after
		/// reading.
		/// </summary>
		public void Serialize(ISerializer serializer, int flags){
			serializer.WriteEnum (paymentOptionsType);
		}

		public void Deserialize(IDeserializer deserializer){
			paymentOptionsType = deserializer.ReadEnum<PaymentOptionsType> ();
		}
	}
}
