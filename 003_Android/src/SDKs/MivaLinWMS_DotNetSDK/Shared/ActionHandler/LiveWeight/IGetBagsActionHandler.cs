/*
 * An action handler that must be initialized with a store id.
 */
namespace Shared
{
    public interface IGetBagsActionHandler : IActionHandlerBase
    {
        void Initialize(long storeId);
    }
}
