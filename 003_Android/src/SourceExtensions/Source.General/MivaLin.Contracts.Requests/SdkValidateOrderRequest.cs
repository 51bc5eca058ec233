using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Requests
{
    /// <summary>
    /// SDK validation order request
    /// </summary>
    public class SdkValidateOrderRequest
    {
        /// <summary>
        /// Unique customer uuid
        /// </summary>
        public string userUuid { get; set; }

        /// <summary>
        /// Generated checkout verification code
        /// </summary>
        public string checkoutVerificationCode { get; set; }

        public string storeCode { get; set; }

		/// <summary>
		/// Barcode number of the cart (if applicable)
		/// </summary>
		public string cartCode { get; set; }

		/// <summary>
		/// items
		/// </summary>
		public List<ItemDetails> itemDetails { get; set; }

		public SdkValidateOrderRequest(string userUuid, string checkoutVerificationCode, string storeCode,  string cartCode)
        {
			this.userUuid = userUuid;
			this.checkoutVerificationCode = checkoutVerificationCode;
			this.storeCode = storeCode;			
            this.cartCode = cartCode;

			itemDetails = new List<ItemDetails> { new ItemDetails { barcode = "08680990425193", quantity = 3 } };
		}
    }

	public class ItemDetails
	{
		/// <summary>
		/// barcode of item
		/// </summary>
		public string barcode { get; set; }

		/// <summary>
		/// quantity of item
		/// </summary>
		public int quantity { get; set; }
	}
}
