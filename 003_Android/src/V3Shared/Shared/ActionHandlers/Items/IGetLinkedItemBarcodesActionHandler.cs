/*
 * Action handler contract initialized with the id of one order, given as a long.
 */
namespace Shared
{
    public interface IGetLinkedItemBarcodesActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId);
    }
}
