/*
 * Builds an OrderSyncRequest from a SmartOrder and its shopper and device, converting items and
 * bags and gathering cart ids.
 */
using Shared.MivaLin.Contracts.Converters;

namespace Shared.MivaLin.Contracts.Requests.OrderSync
{
	public class OrderSyncRequestBuilder
	{
		public OrderSyncRequest build(SmartOrder smartOrder, Shopper shopper, Device device)
		{
			// The converter result holds both the simplified items and the bundles. If it is null,
			// both are passed on as null.
			var simpleItemBundles = new SimpleScannedItemsConverter().Convert(smartOrder.items);


			var scannedShoppingBags = new ShoppingBagConverter().convertToScannedShoppingBags(smartOrder.scannedShoppingBags);

			var shopperId = shopper.id;
			var deviceId = device.id;
			var storeId = smartOrder.store.id;
			var cartIds = new System.Collections.Generic.List<long>();
			// Null carts and carts with no id are left out, so cartIds can be shorter than carts.
			foreach (var cart in smartOrder.carts)
			{
				if (cart != null)
				{
					if (cart.id.HasValue)
					{
						cartIds.Add(cart.id.Value);
					}
				}
			}

			var orderSyncRequest = new OrderSyncRequest(smartOrder.id, simpleItemBundles?.scannedItemContracts,
				scannedShoppingBags, cartIds, shopperId, deviceId, storeId, simpleItemBundles?.bundles);
			return orderSyncRequest;
		}
	}
}
