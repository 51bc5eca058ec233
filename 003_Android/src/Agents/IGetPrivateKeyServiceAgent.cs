/*
 * Service agent whose only input is a callback that receives a byte array.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetPrivateKeyServiceAgent : IServiceAgentBase
    {
        void initialize(Action<byte[]> callback);
    }
}
