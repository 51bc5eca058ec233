/*
 * Action handler for an order's star rating and text feedback.
 */
namespace Shared
{
    public interface IShoppingExperienceActionHandler : IActionHandlerBase
    {
        void Initialize(double stars, string text, long orderId);
    }
}
