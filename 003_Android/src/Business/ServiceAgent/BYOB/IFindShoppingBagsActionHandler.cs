/*
 * Action handler that receives a store id through Initialize.
 */
namespace Shared
{
    public interface IFindShoppingBagsActionHandler : IActionHandlerBase
    {
        void Initialize(long storeId);
    }
}
