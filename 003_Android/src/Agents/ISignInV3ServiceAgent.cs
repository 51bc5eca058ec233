/*
 * Obsolete sign-in agent taking only SignInData; its callback receives an AppUser rather than a
 * Device.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    [Obsolete("AppUser is deprecated, please use ISignInServiceAgent instead. [3.13.0]")]
    public interface ISignInV3ServiceAgent : IServiceAgentBase
    {
        void Initialize(SignInData signInData, Action<AppUser> callback);
    }
}
