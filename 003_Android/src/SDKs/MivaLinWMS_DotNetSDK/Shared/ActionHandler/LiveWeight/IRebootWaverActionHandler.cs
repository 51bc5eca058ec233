/*
 * An action handler that must be initialized with a box id string.
 */
namespace Shared
{
    public interface IRebootWaverActionHandler : IActionHandlerBase
    {
        void Initialize(string boxId);
    }
}
