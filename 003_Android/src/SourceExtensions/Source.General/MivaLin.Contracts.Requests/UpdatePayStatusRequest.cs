using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Requests
{
	/// <summary>
	/// Payment status change request
	/// </summary>
	public class UpdatePayStatusRequest
	{
		/// <summary>
		/// Order Ids to update
		/// </summary>
		public List<long> ids { get; set; }

		public string storeCode { get; set; }

		public UpdatePayStatusRequest(List<long> ids, string storeCode)
		{
			this.ids = ids;
			this.storeCode = storeCode;
		}
	}
}
