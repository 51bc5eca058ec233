/*
 * Sends the post-order request with the order id and converted scanned items to the cashier
 * endpoint. The response is turned into a SmartOrder and Shopper for the caller's callback.
 * Initialize stores the inputs and resolves the endpoint URL, and must run before Execute, which
 * loads through the base GeneralAsyncLoad.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace com.mivalin.payment.cashier.core.ServiceAgent
{
    public class PostOrderServiceAgent: ChangeOrderServiceAgent, IPostOrderServiceAgent
    {
        private long orderId;
        private List<ScannedItem> scannedItems;

        /// <summary>
        /// Requests time out after 45 seconds.
        /// </summary>
        protected override int SecondsForTimeOut { get; set; } = 45;
        private string url;

        public void Initialize(long orderId, List<ScannedItem> scannedItems, Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId = orderId;
            this.scannedItems = scannedItems;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetPostOrderToCashierEndPoint();
        }

        public async Task Execute()
        {
            var jsonConverter = new SplitableScannedItemsConverter();
            var jsonScannedItems = jsonConverter.Convert(this.scannedItems);
            var request = new PostOrderRequest(orderId, jsonScannedItems);
            var parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(OrderResponse response)
        {
            // With no callback, the response is not converted at all, because ?. skips evaluating
            // the arguments.
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }

        protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback, OrderResponse response)
        {
            // Warning 309 is thrown as an OrderSmartWarning carrying the converted order and
            // shopper. Other warnings go to the base class.
            if (smartWarning.code == 309)
            {
                throw new OrderSmartWarning(smartWarning, convertSmartOrder(response), convertShopper(response));
            }
            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}
