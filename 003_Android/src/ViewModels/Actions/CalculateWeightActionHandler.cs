/*
 * Triggers a weight calculation through a service agent and reports Success once the agent's
 * callback fires, ignoring the response content. Initialize takes no data and does nothing.
 */
using System;
using MivaLin.ServiceAgent;
using System.Threading.Tasks;
using System.Net.Http;


namespace Shared
{
    public class CalculateWeightActionHandler : ActionHandlerBase, ICalculateWeightActionHandler
    {
       

        public void Initialize()
        {

        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            ICalculateWeightServiceAgent serviceAgent = SmartResolver.GetInstance<ICalculateWeightServiceAgent>();
            serviceAgent.Initialize(delegate (OrderResponse response)
            {
                generateOutcome();
            });

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        /// <summary>
        /// The empty override replaces the base class's network-exception handling with nothing for
        /// this action.
        /// </summary>
        protected override void handleNetworkException(SmartException smartException) { }

    }
}
