namespace Shared.MivaLin.Contracts.Requests
{

	public class ApproveEulaRequest
	{
		/// <summary>
		/// Unique customer uid
		/// </summary>
		public string customerId {get; set;}

		public ApproveEulaRequest(string customerId)
		{
			this.customerId = customerId;
		}
	}
}
