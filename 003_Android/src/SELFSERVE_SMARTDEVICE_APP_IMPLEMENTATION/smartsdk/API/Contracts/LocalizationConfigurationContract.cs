/*
 * Carries the weight unit and the supported currency code under the wire names weightUnit and
 * supportedCurrencyCode.
 */
using System.Runtime.Serialization;
using Shared.MivaLin.Model;

namespace Shared
{
	[DataContract(Name = "LocalizationConfiguration", Namespace = "mivalin.ws_1_0")]
	public class LocalizationConfigurationContract
	{
		[DataMember(Name = "weightUnit")]
		public UnitOfMeasure weightUOM { get; set; }
        [DataMember(Name = "supportedCurrencyCode")]
        public string appSupportedCurrency { get; set; }
    }
}
