/*
 * Fetches a customer's paid order history. Initialize resolves the endpoint and stores the
 * customer id, the callback and a SmartOrderConverter. Execute posts a UserType built from that
 * id, converts the response's orders into a List<SmartOrder> and passes that list to the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;
using Newtonsoft.Json;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class GetHistoryServiceAgent : SmartResponseServiceAgentBase<OrderSearchResponse>, IGetHistoryServiceAgent
    {
        Action<List<SmartOrder>> callbackAction;
        string customerId;
        string url;
        SmartOrderConverter smartOrderConverter;

        public void Initialize(string customerId, Action<List<SmartOrder>> callbackAction)
        {
            this.url = Shared.SmartResolver.GetInstance<IServiceUrlProvider>().GetHistoricalPaidTransactionsv4FullURL();
            this.callbackAction = callbackAction;
            this.customerId = customerId;
            this.smartOrderConverter = new SmartOrderConverter();
        }

        public async Task Execute()
        {
            var bodyContent = new UserType(this.customerId);
            var requestParameters = new HttpClientParameters(this.url, bodyContent);
            await GeneralAsyncLoad(requestParameters, callback: response =>
            {
                var result = this.smartOrderConverter.Convert(response.orders);
                // The callback is invoked without a null check, so Initialize must receive a
                // non-null action or this line throws after a successful response.
                this.callbackAction.Invoke(result);
            });
        }
    }
}
