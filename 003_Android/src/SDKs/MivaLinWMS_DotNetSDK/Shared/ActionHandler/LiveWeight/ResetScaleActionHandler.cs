/*
 * Sends a scale reset for the stored box id. The parameterless callback only sets Success, and
 * OperatorBoxViewModel checks for that outcome before fetching the live weight again.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ResetScaleActionHandler : ActionHandlerBase, IResetScaleActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IResetScaleServiceAgent>();
            serviceAgent.Initialize(boxId, SuccessCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void SuccessCallback()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
