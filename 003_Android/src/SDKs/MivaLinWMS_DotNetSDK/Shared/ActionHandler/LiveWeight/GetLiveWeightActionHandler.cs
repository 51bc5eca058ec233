/*
 * Fetches the current weight reading for one box and stores it as LiveWeight on the operator-box
 * model inspector resolved from SmartResolver.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetLiveWeightActionHandler : ActionHandlerBase, IGetLiveWeightActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetLiveWeightServiceAgent>();
            
            serviceAgent.Initialize(boxId, successCallback);

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        /// <summary>
        /// This is the only place this class sets Success, so ExecuteAsync returns Success only
        /// after the weight has been stored.
        /// </summary>
        public void successCallback(double liveWeight)
        {
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().LiveWeight = liveWeight;
            
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
