/*
 * An empty navigator interface; it declares no members.
 */
namespace Shared
{
    public interface IOnlineItemErrorNavigator
    {
    }
}
