/*
 * An action handler that must be initialized with a user id.
 */
namespace Shared
{
    public interface IManagerApprovalActionHandler : IActionHandlerBase
    {
        void initialize(long userId);
    }
}
