/*
 * Service agent taking a box id; its success callback receives image data as bytes.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetLiveImageServiceAgent : IServiceAgentBase
    {
        void Initialize(string boxId, Action<byte[]> successCallback);
    }
}
