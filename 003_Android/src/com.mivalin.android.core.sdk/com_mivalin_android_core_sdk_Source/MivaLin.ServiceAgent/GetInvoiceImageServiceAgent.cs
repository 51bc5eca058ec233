/*
 * Supplies the invoice-image URL for an order; the download and byte[] delivery come from
 * GetInvoiceServiceAgentBase.
 */
using System.Net.Http;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class GetInvoiceImageServiceAgent: GetInvoiceServiceAgentBase, IGetInvoiceImageServiceAgent
    {
        protected override string getUrl(long orderId)
        {
            return SmartResolver.GetInstance < IServiceUrlProvider>().GetInvoiceImageFullURL(orderId);
        }
    }
}
