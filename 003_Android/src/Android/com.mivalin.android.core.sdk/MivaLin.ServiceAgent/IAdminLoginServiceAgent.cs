/*
 * Sets up an admin login from a uuid and a password, and reports back with a User.
 */
using System;

using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IAdminLoginServiceAgent : IServiceAgentBase
    {
        void initialize(string uuid, string password, Action<User> callback);
    }
}
