/*
 * Converts advanced-functionality settings between the nullable wire contract and the non-nullable
 * model, returning null for null input in either direction.
 */
using System;
namespace Shared
{
	public class BusinessUnitAdvancedConfigurationConverter
	{
		public BusinessUnitAdvancedConfiguration Convert(BusinessUnitAdvancedConfigurationContract buAdvancedFunctionConfigContract)
		{
			if (buAdvancedFunctionConfigContract != null)
			{
				// Absent flags become false, while an absent maximum item weight becomes 99999
				// rather than zero. For example, a contract with only allowPriceOverride set to
				// true gives true, false, 99999, false, false.
				return new BusinessUnitAdvancedConfiguration(
					buAdvancedFunctionConfigContract.allowPriceOverride.GetValueOrDefault(),
					buAdvancedFunctionConfigContract.allowdepartmentSale.GetValueOrDefault(),
					buAdvancedFunctionConfigContract.itemMaxAllowedWeight.HasValue ? buAdvancedFunctionConfigContract.itemMaxAllowedWeight.GetValueOrDefault() : 99999,
					buAdvancedFunctionConfigContract.allowResendingOrderToPOS.GetValueOrDefault(),
					buAdvancedFunctionConfigContract.unitPriceIncludeTaxPresentation.GetValueOrDefault());
			}

			return null;
		}

        public BusinessUnitAdvancedConfigurationContract Convert(BusinessUnitAdvancedConfiguration buAdvancedFunctionConfig)
        {
            if (buAdvancedFunctionConfig != null)
            {
                // Every value is copied as it stands, so the contract always carries all five
                // fields, including a 99999 weight that came from the default.
                return new BusinessUnitAdvancedConfigurationContract(
                    buAdvancedFunctionConfig.allowPriceOverride,
                    buAdvancedFunctionConfig.allowdepartmentSale,
                    buAdvancedFunctionConfig.itemMaxAllowedWeight,
                    buAdvancedFunctionConfig.allowResendingOrderToPOS,
                    buAdvancedFunctionConfig.unitPriceIncludingTaxesPresentation);
            }

            return null;
        }
    }
}
