/*
 * Supplies the invoice-file URL for an order; fetching and delivering the bytes is inherited from
 * GetInvoiceServiceAgentBase.
 */
using System.Net.Http;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class GetInvoiceFileServiceAgent: GetInvoiceServiceAgentBase, IGetInvoiceFileServiceAgent
    {
        protected override string getUrl(long orderId)
        {
            return SmartResolver.GetInstance < IServiceUrlProvider>().GetInvoiceFileFullURL(orderId);
        }
    }
}
