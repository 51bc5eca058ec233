/*
 * Service agent configured only with a callback that receives an OrderResponse.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface ICalculateWeightServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<OrderResponse> callbackAction);
    }
}
