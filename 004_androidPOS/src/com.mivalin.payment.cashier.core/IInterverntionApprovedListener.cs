/*
 * Listener contract whose OnIntervertionApproved method receives an IExecuteActionHandlerDelegate.
 */
namespace Shared
{
    public interface IInterverntionApprovedListener
    {
        void OnIntervertionApproved(IExecuteActionHandlerDelegate executeActionHandlerDelegate);
    }
}
