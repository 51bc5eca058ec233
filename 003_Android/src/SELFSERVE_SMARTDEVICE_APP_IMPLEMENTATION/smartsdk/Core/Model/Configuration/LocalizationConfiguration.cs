/*
 * Holds the weight unit of measure and the supported currency code, mapped to the same wire names
 * as the localization contract. Serialize writes the unit as an enum and then the currency as a
 * string, and Deserialize reads them back in that order.
 */
using Shared.MivaLin.Model;
using System;
using System.Runtime.Serialization;

namespace Shared
{
	[DataContract(Name = "LocalizationConfiguration", Namespace = "mivalin.ws_1_0")]
	public class LocalizationConfiguration : ISerializable, IDeserializable<LocalizationConfiguration>
	{
		[DataMember(Name = "weightUnit")]
		public UnitOfMeasure weightUOM { get; set; }

        [DataMember(Name = "supportedCurrencyCode")]
        public String supportedCurrency;

		public LocalizationConfiguration() {}

		public LocalizationConfiguration(UnitOfMeasure weightUOM, String supportedCurrency)
		{
			this.weightUOM = weightUOM;
            this.supportedCurrency = supportedCurrency;
        }

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteEnum(weightUOM);
            serializer.WriteString(supportedCurrency);
        }

		public void Deserialize(IDeserializer deserializer)
		{
			weightUOM = deserializer.ReadEnum<UnitOfMeasure>();
            supportedCurrency = deserializer.ReadString();
        }
	}
}
