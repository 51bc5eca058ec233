/*
 * Snapshot of an order for syncing: simplified scanned items, scanned bags, cart ids, shopper,
 * device and store ids, and bundles, on top of the order id from BaseOrderRequest. All properties
 * are get-only and set once.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests.OrderSync
{
	public class OrderSyncRequest : BaseOrderRequest
	{
		// ReSharper disable InconsistentNaming
		public List<SimpleScannedItemContract> scannedItems { get; }
		public List<ScannedShoppingBagContract> scannedShoppingBags { get; }
		public List<long> cartIds { get; }
		public long shopperId { get; }
		public long deviceId { get; }
		public long storeId { get; }
		public List<BundleContract> bundles { get; }
		// ReSharper restore InconsistentNaming

		internal OrderSyncRequest(long orderId, List<SimpleScannedItemContract> scannedItems, List<ScannedShoppingBagContract> scannedShoppingBags, List<long> cartIds,
			long shopperId, long deviceId, long storeId, List<BundleContract> bundles) : base(orderId)
		{
			// The constructor is internal, so instances are built inside the assembly, for example
			// by OrderSyncRequestBuilder. Lists are kept by reference.
			this.scannedItems = scannedItems;
			this.scannedShoppingBags = scannedShoppingBags;
			this.cartIds = cartIds;
			this.shopperId = shopperId;
			this.deviceId = deviceId;
			this.storeId = storeId;
			this.bundles = bundles;
		}
	}
}
