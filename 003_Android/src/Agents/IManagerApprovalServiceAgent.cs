/*
 * Service agent taking a user id and a success callback that has no arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IManagerApprovalServiceAgent : IServiceAgentBase
    {
        void initialize(long userId, Action successCallback);
    }
}
