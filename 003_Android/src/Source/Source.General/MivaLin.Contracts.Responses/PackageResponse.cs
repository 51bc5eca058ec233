using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Responses
{
    public class PackageResponse : BaseResponse
    {
		/// <summary>
		/// Packages available to use (actions, determines who can pack with thier own packages)
		/// </summary>
		public List<ScannedItem> packages;
	}
}
