/*
 * Scans an order barcode from a device and returns the resulting order and shopper. Initialize
 * stores the barcode and device id, and puts the callback in the callbackAction field inherited
 * from ChangeOrderServiceAgent. Execute posts an OrderScanRequest, and the reply is turned into a
 * SmartOrder and a Shopper with the inherited converters.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class OrderScanServiceAgent : ChangeOrderServiceAgent, IOrderScanServiceAgent, IServiceAgentBase
    {
        private string barcode;
        private long deviceId;
        private string url;
        public void Initialize(string barcode, long deviceId, Action<SmartOrder, Shopper> callbackAction)
        {
            this.barcode = barcode;
            this.deviceId = deviceId;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderScanFullURL();
        }
        public async Task Execute()
        {
            OrderScanRequest request = new OrderScanRequest(barcode, deviceId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(httpClientParameters, successCallback);
        }
        /// <summary>
        /// Both conversions run before the callback, even when no callback was set.
        /// </summary>
        private void successCallback(OrderResponse response)
        {
            SmartOrder smartOrder = convertSmartOrder(response);
            Shopper shopper = convertShopper(response);
            callbackAction?.Invoke(smartOrder, shopper);
        }
    }
}
