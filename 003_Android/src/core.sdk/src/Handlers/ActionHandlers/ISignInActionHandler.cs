/*
 * Action handler initialised with sign-in data and a location.
 */
namespace Shared
{
    public interface ISignInActionHandler : IActionHandlerBase
    {
        void Initialize(SignInData signInData, Location location);
    }
}
