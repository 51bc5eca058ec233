/*
 * Sends a scanned barcode for manager approval; it is set once, in the constructor.
 */
namespace Shared.MivaLin.Contracts.Requests
{
	public class ManagerApprovalRequest
	{
		/// <summary>
		/// Scanned barcode
		/// </summary>
		public string barcode { get; private set; }


		public ManagerApprovalRequest(string barcode)
		{
			this.barcode = barcode;
		}
	}
}
