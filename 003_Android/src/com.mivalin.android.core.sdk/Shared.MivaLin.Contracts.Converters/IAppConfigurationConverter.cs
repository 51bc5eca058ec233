/*
 * Builds a SmartAppConfiguration from a list of config contracts; it is marked Obsolete, so any
 * use draws a compiler warning.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    [Obsolete("[3.16.0] IAppConfigurationConverter is deprecated, please use IMobileConfigurationConverter instead")]
    public interface IAppConfigurationConverter
    {
        SmartAppConfiguration Convert(List<AppConfigContract> appConfigContracts);
   
    }
}
