/*
 * Maps sign-in failures to specific outcomes for the sign-in handlers. Code 410 gives
 * IncompitbleEulaVersion and 403 gives VersionOutOfDate. Any other code gives Failed plus the
 * inherited error reporting, and network errors give Offline.
 */
namespace Shared
{
    public abstract class SignInActionHandlerBase : ActionHandlerBase
    {
        protected override void ReportError(SmartException smartException)
        {
            SmartLogger.error(GetType().Name, "Sign in exception - " + smartException.code);
            if (smartException.code == 410)
            {
                outcome = ActionHandlerOutcome.IncompitbleEulaVersion;
            }
            else if (smartException.code == 403)
            {
                outcome = ActionHandlerOutcome.VersionOutOfDate;
            }
            else
            {
                outcome = ActionHandlerOutcome.Failed;
                // Only this generic case reaches the inherited reporting; the two version codes
                // are left for the caller to act on through the outcome.
                base.ReportError(smartException);
            }
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }

        protected void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
