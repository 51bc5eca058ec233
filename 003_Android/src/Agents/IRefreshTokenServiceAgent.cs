/*
 * Service agent taking a uuid and a password, with a callback that has no arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IRefreshTokenServiceAgent : IServiceAgentBase
    {
        void initialize(string uuid, string password, Action callbackAction);
    }
}
