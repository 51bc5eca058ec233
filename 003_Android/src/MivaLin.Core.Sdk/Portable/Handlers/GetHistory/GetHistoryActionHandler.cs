/*
 * Fetches a customer's order history through a service agent and stores the returned list on the
 * historical-orders model. Initialize must run first to supply the customer id. ExecuteAsync then
 * hands the agent a success callback and awaits the shared base execution.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;


namespace Shared
{
    public class GetHistoryActionHandler : ActionHandlerBase, IGetHistoryActionHandler
    {
        private string customerId;

        public void Initialize(string customerId)
        {
            this.customerId = customerId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IGetHistoryServiceAgent serviceAgent = SmartResolver.GetInstance<IGetHistoryServiceAgent>();
            serviceAgent.Initialize(customerId, delegate (List<SmartOrder> ordersList)
            {
                var model = SmartResolver.GetInstance<IHistoricalOrdersModelInspector>();
                model.HistoricalOrders = ordersList;
                // Success is set only inside this callback, so if the agent never invokes it,
                // ExecuteAsync returns whatever outcome already held.
                outcome = ActionHandlerOutcome.Success;
            });

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

    }
}
