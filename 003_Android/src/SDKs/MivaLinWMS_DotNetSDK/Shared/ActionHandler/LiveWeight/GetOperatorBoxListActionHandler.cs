/*
 * Loads the operator box list for a store. The store id set by Initialize goes to the service
 * agent along with successCallback. The returned list then replaces Boxes on the box-list model
 * inspector, and the outcome becomes Success.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetOperatorBoxListActionHandler : ActionHandlerBase, IGetOperatorBoxListActionHandler
    {
        private long storeId;

        public void Initialize(long storeId)
        {
            this.storeId = storeId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetOperatorBoxListServiceAgent>();

            serviceAgent.Initialize(storeId, successCallback);

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void successCallback(System.Collections.Generic.List<SmartBox> boxes)
        {
            SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Boxes = boxes;

            outcome = ActionHandlerOutcome.Success;
        }
    }
}
