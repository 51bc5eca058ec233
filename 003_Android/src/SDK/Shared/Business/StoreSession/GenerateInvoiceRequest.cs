/*
 * Invoice generation request carrying the order id, client name, document name and email; the
 * constructor maps each argument to the property of the same name.
 */
namespace Shared
{
	public class GenerateInvoiceRequest
	{
		public long orderId { get; set; }

		public string clientName { get; set; }

		public string cpfDocumentClientName { get; set; }

		public string clientEmail { get; set; }

		public GenerateInvoiceRequest(long orderId, string clientName, string cpfDocumentClientName, string clientEmail)
		{
			this.orderId = orderId;
			this.clientEmail = clientEmail;
			this.cpfDocumentClientName = cpfDocumentClientName;
			this.clientName = clientName;
		}
	}

}
