/*
 * Service agent taking SignInData and a Location; its callback receives a Device.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface ISignInServiceAgent : IServiceAgentBase
    {
        void Initialize(SignInData signInData, Location location, Action<Device> callback);
    }
}
