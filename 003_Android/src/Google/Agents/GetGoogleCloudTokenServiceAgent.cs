/*
 * Agent whose only input is a callback that receives a string token.
 */
using System;

namespace MivaLin.ServiceAgent.Google
{
    public interface IGetGoogleCloudTokenServiceAgent : IServiceAgentBase
    {
        void initialize(Action<string> callback);
    }
}
