/*
 * Action handler that fetches a cloud token through its service agent and hands it to the callback
 * set by initialize. The outcome is Success only through the agent's success callback; network
 * errors give Offline, and reported errors or warnings give Failed.
 */
using System;
using Shared;
using MivaLin.ServiceAgent;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using MivaLin.ServiceAgent.Google;

namespace Shared
{
    public class GetGoogleCloudTokenActionHandler : ActionHandlerBase, IGetGoogleCloudTokenActionHandler
    {
        Action<string> callback;

        /// <summary>
        /// Call before ExecuteAsync; a null callback is allowed and just skipped on success.
        /// </summary>
        public void initialize(System.Action<string> callback)
        {
            this.callback = callback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetGoogleCloudTokenServiceAgent>();
            serviceAgent.initialize(successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void successCallback(string token)
        {
            // The callback gets the token before the outcome is set to Success.
            callback?.Invoke(token);
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }

        protected override void ReportError(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Failed;
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            outcome = ActionHandlerOutcome.Failed;
        }

    }
}
