/*
 * Logs in as an administrator by handing a user id, password and version flag to a resolved
 * service agent. The agent reports back through Callback, which switches the current user on
 * success and sets the outcome. Initialize must run before ExecuteAsync.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;


namespace Shared
{
	/**
	 * [3.16.0] This class is obsolete- use AdminLoginActionHandler instead
	 */
	[System.Obsolete("[3.16.0] This class is obsolete- use AdminLoginActionHandler instead")]
	public class BecomeAdminActionHandler : ActionHandlerBase, IBecomeAdminActionHandler
	{
		IUserLifecycleManager userLifecycleManager;
		string appUserId;
		string adminPass;
		bool isV4;

		/// <summary>
		/// isV4 defaults to true and is passed unchanged to the service agent; the lifecycle
		/// manager is resolved here, so Initialize must precede ExecuteAsync.
		/// </summary>
		public void Initialize(string appUserId, string adminPass, bool isV4 = true)
		{
			this.appUserId   = appUserId;
			this.adminPass   = adminPass;
			this.isV4        = isV4;
            userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
            IBecomeAdminServiceAgent serviceAgent = SmartResolver.GetInstance<IBecomeAdminServiceAgent>();
            serviceAgent.Initialize(appUserId, adminPass, isV4, new System.Action<User>(Callback));

            // The base ExecuteAsync runs the agent; the returned outcome is whatever Callback set,
            // or the base value if Callback never ran.
            await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void Callback(User user)
		{
			// A null user means the login failed, so the current user is not replaced.
			if (user != null)
			{                
				userLifecycleManager.SwitchUser(user);
			}
			GenerateOutCome(user);                
		}

		private void GenerateOutCome(User user)
		{
			outcome = (user == null) ? ActionHandlerOutcome.LoginFailed : ActionHandlerOutcome.LoginOk;            
		}

		protected override void ReportError(SmartException smartException)
		{
			// Service-not-found errors get their own report; every other code falls through to the
			// base handling.
			if (smartException.code == (int)SmartException.ErrorCode.SERVICE_NOT_FOUND)
			{
				ReportServiceNotFound();
			}
			else
			{
				base.ReportError(smartException);
			}
		}
	}
}
