/*
 * Holds a business unit's advanced-functionality settings as non-nullable values, so any field
 * that is never set reads false or zero. It shares its data-contract name, namespace and member
 * names with the nullable contract type. Serialize and Deserialize move the five values in a fixed
 * order: two booleans, one double, then two more booleans.
 */
using System.Runtime.Serialization;

namespace Shared
{
	[DataContract(Name = "BusinessUnitAdvancedConfiguration", Namespace = "mivalin.ws_1_1")]
	public class BusinessUnitAdvancedConfiguration : ISerializable, IDeserializable<BusinessUnitAdvancedConfiguration>
	{
		[DataMember(Name = "allowPriceOverride")]
		public bool allowPriceOverride{ get; set; }
		[DataMember(Name = "allowdepartmentSale")]
		public bool allowdepartmentSale{ get; set; }
		[DataMember(Name = "maxWeightAllowedOnItem")]
		public double itemMaxAllowedWeight{ get; set; }
		[DataMember(Name = "allowResendingOrderToPOS")]
		public bool allowResendingOrderToPOS{ get; set; }
		[DataMember(Name = "unitPriceIncludingTaxesPresentation")]
		public bool unitPriceIncludingTaxesPresentation{ get; set; }

		public BusinessUnitAdvancedConfiguration() {}

        public BusinessUnitAdvancedConfiguration(bool allowPriceOverride, bool allowdepartmentSale, double itemMaxAllowedWeight, bool allowResendingOrderToPOS, bool unitPriceIncludingTaxesPresentation)
		{
			this.allowPriceOverride = allowPriceOverride;
			this.allowdepartmentSale = allowdepartmentSale;
			this.itemMaxAllowedWeight = itemMaxAllowedWeight;
			this.allowResendingOrderToPOS = allowResendingOrderToPOS;
			this.unitPriceIncludingTaxesPresentation = unitPriceIncludingTaxesPresentation;
		}

		/// <summary>
		/// The write order here must match Deserialize exactly, so any change must be made on both
		/// sides at once.
		/// </summary>
		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteBoolean(allowPriceOverride);
			serializer.WriteBoolean(allowdepartmentSale);
			serializer.WriteDouble(itemMaxAllowedWeight);
			serializer.WriteBoolean(allowResendingOrderToPOS);
			serializer.WriteBoolean(unitPriceIncludingTaxesPresentation);
		}

		/// <summary>
		/// Reads back in the same order Serialize writes.
		/// </summary>
		public void Deserialize(IDeserializer deserializer)
		{
			allowPriceOverride = deserializer.ReadBoolean();
			allowdepartmentSale = deserializer.ReadBoolean();
			itemMaxAllowedWeight = deserializer.ReadDouble();
			allowResendingOrderToPOS = deserializer.ReadBoolean();
			unitPriceIncludingTaxesPresentation = deserializer.ReadBoolean();
		}
	}
}
