/*
 * Runs an admin sign-in. initialize stores the credentials and the user manager; ExecuteAsync then
 * hands the credentials to the resolved admin login service agent along with a callback, and
 * awaits the base execution. The callback switches to the returned user when there is one and sets
 * the sign-in-complete outcome. ReportError maps service error codes to admin-specific outcomes.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class AdminLoginActionHandler : ActionHandlerBase, IAdminLoginActionHandler
	{
		IUserLifecycleManager userLifecycleManager;
		string uuid;
		string password;

		/// <summary>
		/// This must be called before ExecuteAsync, since the callback relies on the user manager
		/// set here.
		/// </summary>
		public void initialize(string uuid, string password)
		{
			this.uuid = uuid;
			this.password = password;
			this.userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IAdminLoginServiceAgent serviceAgent = SmartResolver.GetInstance<IAdminLoginServiceAgent>();
			serviceAgent.initialize (uuid, password, (User user) => this.callback(user));

			await this.ExecuteAsync(serviceAgent);
			// Returns outcome as set by the callback or by ReportError, if either ran.
			return outcome;
		}

		private void callback(User user)
		{
			if (user != null)
			{
				userLifecycleManager.SwitchUser(user);
			}

			// The outcome is set to sign-in complete even when user is null.
			outcome = ActionHandlerOutcome.AdminSignInComplete;
		}

		//======================================================================
		#region Error Handling
		//======================================================================

		protected override void ReportError(SmartException smartException)
        {
            switch (smartException.code)
            {
                case 408:   // Admin doesn't exist.
                    outcome = ActionHandlerOutcome.AdminNotExist;
                    break;
                case 414:   // Admin has expired.
                    outcome = ActionHandlerOutcome.AdminHasExprired;
                    break;
                case 415:   // Admin is disabled.
                    outcome = ActionHandlerOutcome.AdminDisabled;
                    break;
                case 416:   // Admin isn't authorized for this business unit.
                    outcome = ActionHandlerOutcome.AdminNotAuthorized;
                    break;
                case 80404:
                    ReportServiceNotFound();
                    break;
                // Codes without an admin meaning fall back to the base handling.
                default:
                    base.ReportError(smartException);
                    break;
            }
        }

		#endregion
	}
}
