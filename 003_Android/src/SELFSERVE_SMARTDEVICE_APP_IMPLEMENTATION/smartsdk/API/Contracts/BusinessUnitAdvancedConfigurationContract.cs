/*
 * Holds the advanced-functionality settings of a business unit as they travel on the wire, under
 * the data-member names shown. Every value is nullable, so a field absent from a message stays
 * null instead of taking a default.
 */
using System.Runtime.Serialization;

namespace Shared
{
	[DataContract(Name = "BusinessUnitAdvancedConfiguration", Namespace = "mivalin.ws_1_1")]
	public class BusinessUnitAdvancedConfigurationContract
	{
        [DataMember(Name = "allowPriceOverride")]
        public bool? allowPriceOverride { get; set; }

        [DataMember(Name = "allowdepartmentSale")]
        public bool? allowdepartmentSale { get; set; }

        /// <summary>
        /// The wire name maxWeightAllowedOnItem maps to itemMaxAllowedWeight here.
        /// </summary>
        [DataMember(Name = "maxWeightAllowedOnItem")]
        public double? itemMaxAllowedWeight { get; set; }
        
        [DataMember(Name = "allowResendingOrderToPOS")]
        public bool? allowResendingOrderToPOS { get; set; }
        
        [DataMember(Name = "unitPriceIncludingTaxesPresentation")]
        public bool? unitPriceIncludeTaxPresentation { get; set; }

        /// <summary>
        /// The only declared constructor; it copies each argument, null included.
        /// </summary>
        public BusinessUnitAdvancedConfigurationContract(
            bool? allowPriceOverride, bool? allowdepartmentSale, double? itemMaxAllowedWeight,
            bool? allowResendingOrderToPOS, bool? unitPriceIncludeTaxPresentation)
		{
			this.allowPriceOverride = allowPriceOverride;
			this.allowdepartmentSale = allowdepartmentSale;
			this.itemMaxAllowedWeight = itemMaxAllowedWeight;
			this.allowResendingOrderToPOS = allowResendingOrderToPOS;
			this.unitPriceIncludeTaxPresentation = unitPriceIncludeTaxPresentation;
		}
	}
}
