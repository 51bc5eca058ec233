/*
 * Validates an order from the SDK using a device uuid, a wave barcode, a store code and a cart
 * barcode. It delivers the resulting SmartOrder and Shopper through the inherited callbackAction.
 * Initialize must run first. Execute posts an SdkValidateOrderRequest, and successCallback applies
 * the converters inherited from ChangeOrderServiceAgent.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;


namespace MivaLin.ServiceAgent
{
    public class SdkOrderValidateServiceAgnet : ChangeOrderServiceAgent,
                                                ISdkOrderValidateServiceAgnet
    {
        private string                    uuid;
        private string                    waveBarcode;
        private string                    storeCode;
        private string                    cartBarcode;
        private string                    url;

        /// <inheritdoc />
        public void Initialize(string                         uuid,
                               string                         waveBarcode,
                               string                         storeCode,
                               string                         cartBarcode,
                               Action <SmartOrder, Shopper>   callbackAction)
        {
            this.uuid                 = uuid;
            this.waveBarcode          = waveBarcode;
            // The order of these assignments has no effect; only the positional order in the
            // request constructor does.
            this.cartBarcode          = cartBarcode;
            this.storeCode            = storeCode;
            this.callbackAction       = callbackAction;
            url = SmartResolver.GetInstance <IServiceUrlProvider>().GetSdkValidateFullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // Arguments go in the order uuid, waveBarcode, storeCode, cartBarcode. All four are
            // strings, so swapping two of them still compiles but sends the wrong values.
            var request    = new SdkValidateOrderRequest(uuid, waveBarcode, storeCode, cartBarcode);
            var parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(OrderResponse        response)
        {
            var                 smartOrder                  = convertSmartOrder(response);
            var                 shopper                     = convertShopper(response);
            callbackAction?.Invoke(smartOrder, shopper);
        }
    }
}
