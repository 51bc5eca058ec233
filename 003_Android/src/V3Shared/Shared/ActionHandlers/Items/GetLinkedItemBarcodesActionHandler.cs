/*
 * Fetches the barcodes linked to one order through a resolved service agent and stores them on a
 * shared model inspector; Initialize must run before ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using System.Collections.Generic;

namespace Shared
{
	public class GetLinkedItemBarcodesActionHandler: ActionHandlerBase, IGetLinkedItemBarcodesActionHandler
	{
		private long orderId;
	    public void Initialize(long orderId)
		{
			this.orderId = orderId;
		}

		async public Task<ActionHandlerOutcome> ExecuteAsync()
		{
		    var serviceAgent = SmartResolver.GetInstance<IGetLinkedItemServiceAgent>();
			serviceAgent.Initialize(orderId, successCallback);
			await ExecuteAsync(serviceAgent);
            
			// Only successCallback sets Success, so the returned outcome otherwise keeps its prior
			// value.
			return outcome;
		}

		private void successCallback(Dictionary<string, string[]> linkedBarcodes)
	    {
	        // Replaces the inspector's whole dictionary rather than merging.
	        SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>().linkedBarcodes = linkedBarcodes;
	        outcome = ActionHandlerOutcome.Success;
	    }
	}
}
