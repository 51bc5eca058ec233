/*
 * Older EULA approval request keyed by uuid, marked obsolete in favour of a V4 call.
 */
using System;

namespace Shared.MivaLin.Contracts.Requests
{
	[Obsolete("Should call V4 since release 3.12")]
	public class ApproveEulaV3Request
	{
		/// <summary>
		/// Unique customer uid
		/// </summary>
		public string uuid {get; set;}

		public ApproveEulaV3Request(string uuid)
		{
			this.uuid = uuid;
		}
	}
}
