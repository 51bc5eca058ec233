/*
 * Service agent taking a user id, a new password and an old password; its callback receives a
 * Boolean result.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IChangePasswordServiceAgent : IServiceAgentBase
    {
        void Initialize(string userId, string newPassword, string oldPassword, Action<bool> callbackAction);
    }
}
