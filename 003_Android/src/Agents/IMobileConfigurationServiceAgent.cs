/*
 * Service agent whose success callback receives a SmartAppConfiguration.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IMobileConfigurationServiceAgent : IServiceAgentBase
    {
        void initialize(Action<SmartAppConfiguration> successCallback);
    }
}
