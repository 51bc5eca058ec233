/*
 * An action handler initialized with a user id; error handling is kept and the V4 flag is set
 * unless the caller overrides them.
 */
namespace Shared
{
    public interface IGetStoreActivetiesActionHandler : IActionHandlerBase
    {
        void Initialize(long userId, bool skipErrorHandling = false, bool isV4 = true);
    }
}
