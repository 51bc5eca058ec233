/*
 * Groups a business unit's validation, handheld-device, advanced-functionality and shopping-bag
 * settings into one object. The data-contract attributes map it to the configuration response and
 * its element names. Serialize and Deserialize pass each of the four parts to that part's own
 * serialization as a nested serializable, always in the same fixed order.
 */
using System.Runtime.Serialization;
using Shared.MivaLin.Model;

namespace Shared
{
	[DataContract(Name = "BusinessUnitConfigurationResponse", Namespace = "mivalin.ws_1_0")]
	public class SmartBUConfiguration : ISerializable, IDeserializable<SmartBUConfiguration>
	{
		[DataMember(Name = "validation")]
		public BusinessUnitValidationConfiguration validationConfiguration { get; set; }
		[DataMember(Name = "handheldDevice")]
		public HandHeldDeviceConfiguration handHeldConfiguration { get; set; }
		[DataMember(Name = "advancedFunctionality")]
		public BusinessUnitAdvancedConfiguration advancedConfiguration { get; set; }
        [DataMember(Name = "shoppingBags")]
        public BusinessUnitShoppingBagConfiguration shoppingBagsConfiguration { get; set; }

        public SmartBUConfiguration() {}

		/// <summary>
		/// Each argument is stored as given, null included; hhdConfiguration is stored in
		/// handHeldConfiguration.
		/// </summary>
		public SmartBUConfiguration(BusinessUnitValidationConfiguration validationConfiguration, HandHeldDeviceConfiguration hhdConfiguration, BusinessUnitAdvancedConfiguration advancedConfiguration, BusinessUnitShoppingBagConfiguration shoppingBagsConfiguration)
		{
			this.validationConfiguration = validationConfiguration;
			this.handHeldConfiguration = hhdConfiguration;
			this.advancedConfiguration = advancedConfiguration;
			this.shoppingBagsConfiguration = shoppingBagsConfiguration;
		}

		/// <summary>
		/// Writes the four parts in the order Deserialize reads them. Reordering, adding or
		/// removing a part on only one side would hand each later read the wrong type's data.
		/// </summary>
		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteSerializable(validationConfiguration, flags);
			serializer.WriteSerializable(handHeldConfiguration, flags);
			serializer.WriteSerializable(advancedConfiguration, flags);
			serializer.WriteSerializable(shoppingBagsConfiguration, flags);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			validationConfiguration = deserializer.ReadDeserializable<BusinessUnitValidationConfiguration>();
			handHeldConfiguration = deserializer.ReadDeserializable<HandHeldDeviceConfiguration>();
			advancedConfiguration = deserializer.ReadDeserializable<BusinessUnitAdvancedConfiguration>();
            shoppingBagsConfiguration = deserializer.ReadDeserializable<BusinessUnitShoppingBagConfiguration>();
        }
	}
}
