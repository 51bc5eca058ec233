/*
 * Objects implementing this write their own fields to a given serializer.
 */
namespace Shared
{
    public interface ISerializable
    {
        void Serialize(ISerializer serializer, int flags);
    }
}
