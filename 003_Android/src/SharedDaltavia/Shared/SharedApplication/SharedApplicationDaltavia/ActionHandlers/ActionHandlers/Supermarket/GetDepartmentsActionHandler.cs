/*
 * Fetches departments through a resolved service agent, stores the list as the saleable
 * departments on the departments model inspector, and sets outcome to Success. Initialize must run
 * first, because the callback writes through the inspector it resolves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetDepartmentsActionHandler : ActionHandlerBase, IGetDepartmentsActionHandler
	{
		IDepartmentsModelInspector modelInspector;

		public void Initialize()
		{
			modelInspector = SmartResolver.GetInstance<IDepartmentsModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IGetDepartmentsServiceAgent> ();
			serviceAgent.Initialize(callback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(List<Department> departments)
		{
			modelInspector.SaleableDepartments = departments;

			generateOutcome();
		}

		private void generateOutcome()
		{
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
