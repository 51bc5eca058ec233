/*
 * An action handler that must be initialized with a box id string.
 */
namespace Shared
{
    public interface IResetScaleActionHandler : IActionHandlerBase
    {
        void Initialize(string boxId);
    }
}
