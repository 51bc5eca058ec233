/*
 * Fetches the live image bytes for one box. Initialize stores the box id, and ExecuteAsync passes
 * it with SuccessCallback to the resolved service agent and awaits the inherited ExecuteAsync. The
 * callback then puts the bytes on the operator-box model inspector and sets Success.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetLiveImageActionHandler : ActionHandlerBase, IGetLiveImageActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetLiveImageServiceAgent>();
            
            serviceAgent.Initialize(boxId, SuccessCallback);

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void SuccessCallback(byte[] byteContent)
        {
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().LiveImage = byteContent;
            
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
