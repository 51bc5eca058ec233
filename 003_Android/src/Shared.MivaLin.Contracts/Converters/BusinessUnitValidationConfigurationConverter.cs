/*
 * Converts the store validation configuration in both directions, each direction wrapping the
 * single admin action translated by AdminActionConverter. Null in either direction gives null.
 */
using System;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BusinessUnitValidationConfigurationConverter
    {
        private AdminActionConverter adminActionConverter;

        public BusinessUnitValidationConfigurationConverter()
        {
            adminActionConverter = new AdminActionConverter();
        }

        public BusinessUnitValidationConfiguration Convert(BusinessUnitValidationConfigurationContract buValidationConfigurationContract)
        {
            if(buValidationConfigurationContract != null)
            {
                // The action goes through AdminActionConverter's nullable-contract overload, so a
                // missing or unrecognised action becomes EditOrder.
                return new BusinessUnitValidationConfiguration(adminActionConverter.Convert(buValidationConfigurationContract.action));
            }
            return null;
        }

        public BusinessUnitValidationConfigurationContract Convert(BusinessUnitValidationConfiguration buValidationConfiguration)
        {
            if (buValidationConfiguration == null)
                return null;

            // Here the reverse overload applies: EnterOrder becomes View, and anything else
            // becomes Edit.
            return new BusinessUnitValidationConfigurationContract(adminActionConverter.Convert(buValidationConfiguration.adminAction));
        }
    }
}
