/*
 * Action handler initialised with a uuid and a password.
 */
namespace Shared
{
    public interface IRefreshTokenActionHandler : IActionHandlerBase
    {
        void Initialize(string uuid, string password);
    }
}
