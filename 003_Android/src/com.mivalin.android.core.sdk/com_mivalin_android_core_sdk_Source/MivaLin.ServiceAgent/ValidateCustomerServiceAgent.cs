/*
 * Validates a scanned customer against a device and returns the resulting order and shopper.
 * Execute builds its parameters through the overridable getParameters. The agent also changes two
 * inherited behaviors: warning code 908 is thrown instead of being handled by the base, and the
 * base's request JSON text is post-processed.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class ValidateCustomerServiceAgent : ChangeOrderServiceAgent, IValidateCustomerServiceAgent
    {
        private string            customerId;
        private long              deviceId;
        private string            existingCustomerCardContract;
        private string            url;

        /// <inheritdoc />
        public void Initialize(string                         customerId,
                               long                           deviceId, 
                               string                         existingCustomerCardContract,
                               Action <SmartOrder, Shopper>   callbackAction)
        {
            this.customerId                   = customerId;
            this.deviceId                     = deviceId;
            this.existingCustomerCardContract = existingCustomerCardContract;
            this.callbackAction               = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetScanCustomerFullURL();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // getParameters is virtual, so a subclass can change the request or the URL without
            // replacing Execute.
            var parameters                    = this.getParameters(url);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(OrderResponse        response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }

        protected virtual HttpClientParameters getParameters(string url)
        {
            
            // ValidateCustomerRequestBuilder builds the request body from the three stored values.
            var request    = new ValidateCustomerRequestBuilder().
                build(customerId, deviceId, existingCustomerCardContract);
            return new HttpClientParameters(url, request);
        }

        protected override bool ReportWarning(SmartWarning               smartWarning, 
                                              Action < OrderResponse >   successCallback,
                                              OrderResponse              response)
        {
            // Code 908 makes ReportWarning throw the object that createWarningFromResponse builds,
            // so the caller sees an exception instead of the base's handling. Every other code
            // goes to the base, and its boolean result is returned unchanged.
            if (smartWarning.code == 908)
            {                        
                throw createWarningFromResponse(smartWarning, successCallback, response);
            }
            return base.ReportWarning(smartWarning, successCallback, response);
        }

        protected override string getRequestJson(object obj)
        {
            String base64EncodedCard = base.getRequestJson(obj);
            // Every backslash is removed and surrounding double quotes are trimmed. For example, a
            // base result of abc wrapped in double quotes becomes abc.
            return base64EncodedCard.Replace("\\", "").Trim('"');
        }
    }
}
