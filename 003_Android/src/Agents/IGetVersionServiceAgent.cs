/*
 * Service agent whose only input is a callback that receives a VersionResponse.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetVersionServiceAgent:IServiceAgentBase
    {
        void Initialize(Action<VersionResponse> callback);
    }
}
