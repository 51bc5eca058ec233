/*
 * Fetches the bag list for one store through a resolved service agent and puts it on the shared
 * bags model. Call Initialize before ExecuteAsync so the agent receives the store id. ExecuteAsync
 * returns the outcome field as the success callback and the network-exception override leave it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetBagsActionHandler : ActionHandlerBase, IGetBagsActionHandler
    {
        private long storeId;

        public void Initialize(long storeId)
        {
            this.storeId = storeId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetBagsServiceAgent>();

            serviceAgent.Initialize(successCallback, storeId);

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void successCallback(List<ScannedItem> bags)
        {
            SmartResolver.GetInstance<IBagsModelInspector>().Bags = bags;

            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            // A try-again network code sets the outcome to Offline, and any other code leaves it
            // unchanged; the base handling runs in both cases.
            if (smartException.code == (int)Codes.NETWORK_TRY_AGAIN)
            {
                outcome = ActionHandlerOutcome.Offline;
            }

            base.handleNetworkException(smartException);
        }
    }
}
