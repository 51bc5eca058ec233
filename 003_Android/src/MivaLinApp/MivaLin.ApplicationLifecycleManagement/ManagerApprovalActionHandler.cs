/*
 * Sends a manager approval request for a user id through its service agent; the outcome becomes
 * Success when the agent calls back, and other outcomes come from ActionHandlerBase.
 */
using System;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ManagerApprovalActionHandler : ActionHandlerBase, IManagerApprovalActionHandler
    {
        long userId;

        /// <summary>
        /// Must run before ExecuteAsync, which passes userId to the agent.
        /// </summary>
        public void initialize(long userId)
        {
            this.userId = userId;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IManagerApprovalServiceAgent>();
            serviceAgent.initialize(userId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }


        private void callback()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
