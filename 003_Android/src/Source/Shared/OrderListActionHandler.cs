/*
 * Fetches an order list through a service agent, either for one order id or for a store and cart
 * barcode. The returned orders are sorted into the order-list inspector and the outcome is set to
 * GetOrderListOk. One of the two public Initialize overloads must run first, because both resolve
 * and initialize the inspector that the callback writes to. A flag set during setup can silence
 * the base class's warning, error and network reporting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;


namespace Shared
{
	public class OrderListActionHandler : ActionHandlerBase, IOrderListActionHandler
	{
        long? storeId               = null;
        string cartBarcode          = null;
        long? orderId = null;
        bool skipErrorHandling      = false;
        IOrderListModelInspector orderListModelInspector;

        public void Initialize(long? storeId, string cartBarcode, bool skipErrorHandling = false)
		{
			this.storeId             = storeId;
			this.cartBarcode         = cartBarcode;
			this.skipErrorHandling   = skipErrorHandling;
            
            Initialize();
        }

        public void Initialize(long orderId)
		{
			this.orderId = orderId;
            Initialize();
        }

        private void Initialize()
		{
            orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
            orderListModelInspector.Initialize();
        }

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IOrderListServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderListServiceAgent>();
            // Once an order id is set it wins over the store and barcode pair, because none of
            // these fields is reset between Initialize calls.
            if (orderId != null)
            {
                serviceAgent.Initialize((long)orderId, Callback);
            }
            else
            {
                serviceAgent.Initialize(storeId, cartBarcode, Callback);
            }
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void Callback(List<OrderHeaderType> orders)
		{
			// When the base class has flagged cancellation, the result is dropped and the
			// inspector and outcome are left untouched.
			if (canceled)
				return;
            
			// Sorts in place with the element type's default comparison, so the inspector receives
			// the same list instance already in order.
			orders.Sort();
		
           orderListModelInspector.Orders = orders;

			GenerateOutCome(orders);
		}
        
		protected override void handleNetworkException(SmartException smartException)
		{
			// With skipErrorHandling set, this method and the two overrides below swallow the
			// report, so the caller sees only the returned outcome.
			if (!skipErrorHandling)
			{
				base.handleNetworkException(smartException);
			}
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			if (!skipErrorHandling)
			{
				base.ReportWarning(smartWarning);
			}
		}

		protected override void ReportError(SmartException smartException)
		{
			if (!skipErrorHandling)
			{
				base.ReportError(smartException);
			}
		}

		private void GenerateOutCome(List<OrderHeaderType> orders)
		{
			outcome = ActionHandlerOutcome.GetOrderListOk;
		}
	}
}
