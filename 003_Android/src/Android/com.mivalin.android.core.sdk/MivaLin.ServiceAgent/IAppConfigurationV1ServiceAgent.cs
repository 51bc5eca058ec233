/*
 * Sets up a fetch of the app configuration as a SmartAppConfiguration; because of the Obsolete
 * attribute, any use draws a compiler warning.
 */
using System;

using Shared;

namespace MivaLin.ServiceAgent
{
    [Obsolete("[3.11.0] AppConfigurationV1 is deprecated, please use IAppConfigurationServiceAgent instead")]
    public interface IAppConfigurationV1ServiceAgent : IServiceAgentBase
    {
        void initialize(Action<SmartAppConfiguration> successCallback);
    }
}
