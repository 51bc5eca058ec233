/*
 * Action handler for rescanning an order, initialized with that order's id.
 */
namespace Shared
{
    public interface IOrderRescanActionHandler : IActionHandlerBase
    {
        void initialize(long orderId);
    }
}
