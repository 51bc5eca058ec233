/*
 * Lets an object write its state and read it back.
 */
namespace Shared
{
    public interface ISavedStateOwner
    {
        void SaveState(ISerializer serializer, int flags);

        void RestoreState(IDeserializer deserializer);
    }
}
