/*
 * Requests a digital invoice for an order. Initialize stores the order id, client name,
 * cpfDocumentClientName and e-mail plus the callback, and resolves the invoice URL. Execute posts
 * a GenerateInvoiceRequest built from those four values.
 */
using System;
using System.Threading.Tasks;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class SubmitDigitalInvoiceServiceAgent : SmartResponseServiceAgentBase<BaseResponse>, ISubmitDigitalInvoiceServiceAgent
    {
        long orderId;
        string clientName;
        string cpfDocumentClientName;
        string clientEmail;
        Action<bool> callbackAction;
        string url;

        public void Initialize(long orderId, string clientName, string cpfDocumentClientName, string clientEmail, Action<bool> callbackAction)
        {
            this.orderId = orderId;
            this.clientName = clientName;
            this.cpfDocumentClientName = cpfDocumentClientName;
            this.clientEmail = clientEmail;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDigitalInvoiceUrl();
        }

        public async Task Execute()
        {
            var bodyContent = new GenerateInvoiceRequest(orderId, clientName, cpfDocumentClientName, clientEmail);
            var requestParameters = new HttpClientParameters(this.url, bodyContent);
            await GeneralAsyncLoad(requestParameters, callback); 
        }

        private void callback(BaseResponse response)
        {
            // The response body is not read; reaching this callback is reported as true, so this
            // agent never hands false to its callback.
            this.callbackAction?.Invoke(true);
        }
    }
}
