/*
 * An action handler that must be initialized with a store id.
 */
namespace Shared
{
    public interface IGetOperatorBoxListActionHandler : IActionHandlerBase
    {
        void Initialize(long storeId);
    }
}
