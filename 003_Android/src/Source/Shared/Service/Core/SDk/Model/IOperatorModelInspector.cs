/*
 * Exposes an operator's id, name and roles, set through SetUser, and saves and restores them as
 * state.
 */
namespace Shared
{
    public interface IOperatorModelInspector : ISavedStateOwner
    {
        long? GetOperatorId();

        string GetOperatorName();

        bool HasRole(Role role);

        void RestoreState(IDeserializer deserializer);

        void SaveState(ISerializer serializer, int flags);

        void SetUser(User user);
    }
}
