/*
 * Service agent taking a box id; its success callback receives the weight as a double.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetLiveWeightServiceAgent : IServiceAgentBase
    {
        void Initialize(string boxId, Action<double> successCallback);
    }
}
