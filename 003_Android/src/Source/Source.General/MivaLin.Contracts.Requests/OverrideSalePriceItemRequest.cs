/*
 * Sets a new sale price for an item in an order, naming it by barcode and type and optionally by
 * scanned item id, with the acting user id. Every value is read-only after construction.
 */
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Requests
{
	public class OverrideSalePriceItemRequest : BaseOrderRequest
	{
		public string barcode { get; private set; }
		public BarcodeType barcodeType { get; private set; }
		public double newPrice { get; private set; }
		public long? userId { get; private set; }
		public long? scannedItemId { get; private set; }

		public OverrideSalePriceItemRequest(long orderId, string barcode,
				BarcodeType barcodeType, double newPrice, long? userId, long? scannedItemId) : base(orderId)
		{
			this.barcode = barcode;
			this.barcodeType = barcodeType;
			this.newPrice = newPrice;
			this.userId = userId;
			this.scannedItemId = scannedItemId;
		}
	}
}
