/*
 * An action handler that must be initialized with a customer id before it runs.
 */
namespace Shared
{
    public interface IGetHistoryActionHandler : IActionHandlerBase
    {
        void Initialize(string customerId);
    }
}
