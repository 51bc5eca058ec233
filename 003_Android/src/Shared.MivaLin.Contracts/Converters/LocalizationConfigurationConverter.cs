/*
 * Builds a LocalizationConfiguration from its contract by copying the weight unit of measure and
 * the supported currency. A null contract gives null, and there is no model-to-contract direction.
 */
using System;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LocalizationConfigurationConverter
    {

        public LocalizationConfiguration Convert(LocalizationConfigurationContract localizationConfigurationContract)
        {
            if (localizationConfigurationContract != null)
            {
                return new LocalizationConfiguration(localizationConfigurationContract.weightUOM, localizationConfigurationContract.appSupportedCurrency);
            }
            return null;
        }

    }
}
