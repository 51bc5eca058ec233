/*
 * Action handler type with no members beyond its base interface.
 */
namespace Shared
{
    public interface IOrderUnlockActionHandler : IActionHandlerBase
    {
    }
}
