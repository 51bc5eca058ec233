/*
 * Action handler initialised with the id of the item it works on.
 */
namespace Shared
{
    public interface IGetItemImageUrlActionHandler : IActionHandlerStringBase
    {
        void Initialize(string itemId);
    }
}
