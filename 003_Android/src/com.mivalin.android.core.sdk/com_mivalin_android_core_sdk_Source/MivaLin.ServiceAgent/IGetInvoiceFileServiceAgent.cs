/*
 * A separate type for the invoice file agent; it adds no members.
 */
namespace MivaLin.ServiceAgent
{
    public interface IGetInvoiceFileServiceAgent : IGetInvoiceServiceAgentBase
    {
    }
}
