/*
 * Tracks the current user: switching users, role checks, user type, operator name and id, and BU
 * configuration.
 */
using System;

namespace Shared
{
    public interface IUserLifecycleManager : ISavedStateOwner
    {
        void SwitchUser(User user);

        bool IsAdmin();
        bool IsSampler();
        bool IsSupervisor();

        LifecycleUserType GetUserType();

        String GetOperatorName();
        long? GetOpertorId();

        SmartBUConfiguration GetBUConfiguration();

        void Reset();
    }
}
