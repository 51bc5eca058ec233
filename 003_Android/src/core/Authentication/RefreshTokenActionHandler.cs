/*
 * Refreshes the auth token for a uuid and password through the resolved service agent. Results map
 * to outcomes: the success callback gives Success, a network exception gives Offline, and errors
 * and warnings give Failed. Initialize must run before ExecuteAsync.
 */
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

namespace Shared
{
    public class RefreshTokenActionHandler : ActionHandlerBase, IRefreshTokenActionHandler
    {
        private string uuid;
        private string password;
        public void Initialize(string uuid, string password)
        {
            this.uuid = uuid;
            this.password = password;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IRefreshTokenServiceAgent refreshTokenServiceAgent = SmartResolver.GetInstance<IRefreshTokenServiceAgent>();
            refreshTokenServiceAgent.initialize(uuid, password, callback);
            await ExecuteAsync(refreshTokenServiceAgent);
            return outcome;
        }

        private void callback()
        {            
            outcome  = ActionHandlerOutcome.Success;
        }
        
        /// <summary>
        /// A network failure is kept apart as Offline, so callers can tell it from a rejected
        /// refresh.
        /// </summary>
        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }
        
        protected override void ReportError(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Failed;
        }

        /// <summary>
        /// A warning is treated the same as an error, as Failed.
        /// </summary>
        protected override void ReportWarning(SmartWarning smartWarning)
        {
            outcome = ActionHandlerOutcome.Failed;
        }
    }
}
