/*
 * Changes a user's password: Inititialize copies the user id and both passwords from the request,
 * and ExecuteAsync passes them to a resolved service agent and awaits it. The agent's boolean
 * result reaches callback, which sets outcome to PasswordChanged or Failed before ExecuteAsync
 * returns it.
 */
using System.Threading.Tasks;

using MivaLin.ServiceAgent;

namespace Shared
{
    public class ChangePasswordActionHandler : ActionHandlerBase, IChangePasswordActionHandler
	{
		string userId; 
		
		string newPassword; 
		string oldPassword; 
		
		public void Inititialize(ChangePasswordRequest request)
		{			
			userId = request.userIdentifier;
			
			oldPassword = request.oldPassword;
			newPassword = request.newPassword;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IChangePasswordServiceAgent> ();
			// The agent takes the new password before the old one, the reverse of the order used
			// in Inititialize.
			serviceAgent.Initialize(userId, newPassword, oldPassword, callback);

			await ExecuteAsync(serviceAgent);
			
			return outcome;
		}

		private void callback(bool success)
		{
            getnerateOutcome(success);
		}

		private void getnerateOutcome(bool response)
		{
			outcome = response ? ActionHandlerOutcome.PasswordChanged : ActionHandlerOutcome.Failed;
		}
	}
}
