/*
 * An action handler initialized with a callback that receives a string result.
 */
namespace Shared
{
    public interface IGetGoogleCloudTokenActionHandler : IActionHandlerBase
    {
        void initialize(System.Action<string> callback);
    }
}
