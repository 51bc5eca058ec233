/*
 * Asks the service agent to reboot the box whose id Initialize stored. The agent's callback
 * carries no data, so its only effect is setting Success, which ExecuteAsync then returns.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class RebootWaverActionHandler : ActionHandlerBase, IRebootWaverActionHandler
    {
        private string boxId;

        public void Initialize(string boxId)
        {
            this.boxId = boxId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IRebootWaverServiceAgent>();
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
