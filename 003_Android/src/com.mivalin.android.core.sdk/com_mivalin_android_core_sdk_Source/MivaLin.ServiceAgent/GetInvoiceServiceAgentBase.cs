/*
 * Shared download flow for invoice bytes. Initialize asks the subclass for the order's URL through
 * getUrl and keeps the handler. Execute then performs a request without a body, and its byte[]
 * result is passed unchanged to that handler.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public abstract class GetInvoiceServiceAgentBase : ByteArrayServiceAgent, IGetInvoiceServiceAgentBase
    {
        private Action < byte[] > callbackAction;
        private string            url;

        protected abstract string getUrl(long orderId);
        
        public virtual void Initialize(long orderId, Action < byte[] > callback)
        {
            // The URL is fixed at this point, so fetching a different order needs another
            // Initialize call before Execute.
            url = getUrl(orderId);
            this.callbackAction = callback;
        }

        public async Task Execute()
        {
            HttpClientParameters parameters = new HttpClientParameters(url);
            await GeneralAsyncLoad(parameters, callback);
        }
        
        private void callback(byte[] response)
        {
            callbackAction?.Invoke(response);
        }
    }
}
