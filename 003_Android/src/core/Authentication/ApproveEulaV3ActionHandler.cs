/*
 * Approves the EULA for a user ID through the V3 service agent. Call initialize before
 * ExecuteAsync.
 */
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

namespace Shared
{
    [System.Obsolete("Should call V4 since release 3.12")]
    public class ApproveEulaV3ActionHandler : ActionHandlerBase, IActionHandlerBase
    {
        private string userId;
        public void initialize(string userId)
        {
            this.userId = userId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            ApproveEulaV3ServiceAgent approveEulaV3ServiceAgent = new ApproveEulaV3ServiceAgent();
            approveEulaV3ServiceAgent.initialize(userId, callback);
            await ExecuteAsync(approveEulaV3ServiceAgent);
            return outcome;
        }

        /// <summary>
        /// Outcome becomes Success only when a non-null AppUser comes back. Otherwise this handler
        /// leaves it unchanged.
        /// </summary>
        private void callback(AppUser appUser)
        {
            if (appUser != null)
            {
                outcome = ActionHandlerOutcome.Success;
            }
        }
    }
}
