/*
 * A separate type for the invoice image agent; it adds no members.
 */
namespace MivaLin.ServiceAgent
{
    public interface IGetInvoiceImageServiceAgent : IGetInvoiceServiceAgentBase
    {
    }
}
