/*
 * Obsolete agent set up with a user id, an admin password and a version flag; its callback
 * receives a User.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    [Obsolete("[3.16.0] This interface is obsolete- use IAdminLoginServiceAgent instead")]
    public interface IBecomeAdminServiceAgent : IServiceAgentBase
    {
        void Initialize(string appUserId, string adminPass, bool isV4, Action<User> callback);
    }
}
