/*
 * An action handler that must be initialized with the sign-in data.
 */
namespace Shared
{
    public interface ISignInV3ActionHandler : IActionHandlerBase
    {
        void Initialize(SignInData signInData);
    }
}
