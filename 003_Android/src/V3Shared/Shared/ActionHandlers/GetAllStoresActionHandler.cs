/*
 * Loads all stores through the resolved service agent. initialize supplies an optional callback;
 * on success the store list is passed to it, if one is set, before the outcome becomes Success,
 * and ExecuteAsync returns that outcome after the awaited run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetAllStoresActionHandler: ActionHandlerBase, IGetAllStoresActionHandler
	{
        private System.Action<List<Store>> callback;
        public void initialize(System.Action<List<Store>> callback)
		{
			this.callback = callback;
		}

		async public Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IGetAllStoresServiceAgent>();
			serviceAgent.initialize(successCallback);
			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void successCallback(List<Store> stores)
		{
			callback?.Invoke(stores);
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
