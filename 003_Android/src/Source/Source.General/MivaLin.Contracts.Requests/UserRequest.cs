namespace Shared.MivaLin.Contracts.Requests
{
    public class UserRequest
    {
		/// <summary>
		/// Id of user
		/// </summary>
 		public long userId { get; private set; }

		
		public UserRequest(long userId)
		{
			this.userId = userId;
		}

	}
}
