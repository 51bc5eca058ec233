/*
 * Cart request with two forms: cart and order ids with removeAll left false, or an order id with
 * removeAll and cartId left 0.
 */
namespace Shared
{
	public class CartRequest
	{
		public long cartId;
		public long orderId;
		public bool removeAll;

		public CartRequest(long cartId, long orderId)
		{
			this.cartId = cartId;
			this.orderId = orderId;
		}

		public CartRequest(long orderId, bool removeAll)
		{
			this.orderId = orderId;
			this.removeAll = removeAll;
		}

	}
}
