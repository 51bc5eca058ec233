/*
 * Service agent taking a box id and a success callback that has no arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IResetScaleServiceAgent : IServiceAgentBase
    {
        void Initialize(string boxId, Action SuccessCallback);
    }
}
