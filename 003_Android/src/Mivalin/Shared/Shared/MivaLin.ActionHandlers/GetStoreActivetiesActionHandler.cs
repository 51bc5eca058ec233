/*
 * Fetches a user's store activities through a resolved service agent. The result is sorted by
 * store name and stored in the store activity inspector. The outcome is UniqueStore or
 * MultipleStoreActivities. When skipErrorHandling is set, network failures, warnings and errors
 * are swallowed instead of reaching the base handling.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
	public class GetStoreActivetiesActionHandler : ActionHandlerBase, IGetStoreActivetiesActionHandler
	{
		private long userId;
		/// <summary>
		/// When true, the three overridden reporting hooks do nothing, so failures are not
		/// reported.
		/// </summary>
		private bool skipErrorHandling;
		private bool isV4 = true;

		public void Initialize(long userId, bool skipErrorHandling = false, bool isV4 = true)
		{
			this.userId = userId;
			this.skipErrorHandling = skipErrorHandling;
			this.isV4 = isV4;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IGetStoreActivetiesServiceAgent serviceAgent = SmartResolver.GetInstance<IGetStoreActivetiesServiceAgent>();
			serviceAgent.Initialize(userId, isV4, callback);

			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		protected override void handleNetworkException(SmartException smartException)
		{
			if(!skipErrorHandling)
				base.handleNetworkException(smartException);
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			if(!skipErrorHandling)
				base.ReportWarning(smartWarning);
		}

		protected override void ReportError(SmartException smartException)
		{
			if(!skipErrorHandling)
				base.ReportError(smartException);
		}

		private void callback(List<StoreActivity> storeActivities)
		{
			// If the handler was canceled, nothing is stored and outcome is left untouched.
			if (canceled)
				return;
			
			// Builds a new list ordered by store name, so the inspector gets a sorted copy.
			storeActivities = new List<StoreActivity> (storeActivities.OrderBy (Sa => Sa.store.name).ToArray());
			
			IStoreActivityModelInspector modelInspector = SmartResolver.GetInstance<Shared.IStoreActivityModelInspector>();
			// The inspector is initialized before the list is assigned.
			modelInspector.Initialize ();
			modelInspector.StoreActivities = storeActivities;


			GenerateOutcome (storeActivities);
		}

		private void GenerateOutcome(List<StoreActivity> storeActivities)
		{
			// A single activity gives UniqueStore; zero or three activities give
			// MultipleStoreActivities.
			outcome = storeActivities != null && storeActivities.Count == 1 ? 
				ActionHandlerOutcome.UniqueStore : ActionHandlerOutcome.MultipleStoreActivities;
			
		}

	}
}
