/*
 * Action handler contract whose initialize takes a suppressErrors flag that is false when omitted.
 */
namespace Shared
{
    public interface IMobileConfigurationActionHandler : IActionHandlerBase
    {
        void initialize(bool suppressErrors = false);
    }
}
