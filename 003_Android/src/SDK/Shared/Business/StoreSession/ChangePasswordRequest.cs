/*
 * Password change request whose three values are get-only properties, set once by the constructor
 * and never changed afterwards.
 */
namespace Shared
{
	public class ChangePasswordRequest
	{
		public string userIdentifier { get; }
		public string oldPassword { get; }
		public string newPassword { get; }

		public ChangePasswordRequest(string userIdentifier, string oldPassword, string newPassword)
		{
			this.userIdentifier = userIdentifier;
			this.oldPassword = oldPassword;
			this.newPassword = newPassword;
		}
	}
}
