/*
 * Overrides the sale price of one scanned item in an order. Initialize stores the order id, item,
 * new price, optional user id and the callbackAction inherited from ChangeOrderServiceAgent.
 * Execute sends the item's barcode data, barcode type and id with the new price. The response is
 * converted to a SmartOrder and a Shopper for the callback.
 */
using Shared;
using System;
using System.Threading.Tasks;
using Shared.MivaLin.Contracts.Requests;

namespace MivaLin.ServiceAgent
{
	public class PriceOverrideServiceAgent : ChangeOrderServiceAgent, IPriceOverrideServiceAgent
	{
		long orderId;
		ScannedItem scannedItem;
		double newPrice;
		long? userId;
		string url;

		public void Initialize(long orderId, ScannedItem scannedItem, double newPrice, long? userId, Action<SmartOrder, Shopper> callbackAction)
		{
			this.orderId = orderId;
			this.scannedItem = scannedItem;
			this.newPrice = newPrice;
			this.userId = userId;
			this.callbackAction = callbackAction;
			this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetPriceOverrideFullUrl();
		}

		public async Task Execute()
		{
			// scannedItem and its scannedBarcode are dereferenced here, so both must be non-null
			// before Execute is called.
			var bodyContent = new OverrideSalePriceItemRequest(orderId,
					 scannedItem.scannedBarcode.Data, scannedItem.scannedBarcode.BarcodeType, newPrice, this.userId, scannedItem.id);
			var requestParameters = new HttpClientParameters(this.url, bodyContent);
			await GeneralAsyncLoad(requestParameters,
									callback: callback);
		}

		private void callback(OrderResponse response)
		{
            var convertedSmartOrder = this.convertSmartOrder(response);
            var convertedShopper = this.convertShopper(response);
            this.callbackAction?.Invoke(convertedSmartOrder, convertedShopper);
		}
	}
}
