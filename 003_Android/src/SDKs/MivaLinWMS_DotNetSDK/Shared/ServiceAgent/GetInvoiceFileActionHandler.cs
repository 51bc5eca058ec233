/*
 * Invoice handler variant that fetches the invoice file through its own resolved service agent.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
  public class GetInvoiceFileActionHandler : GetInvoiceActionHandlerBase, IGetInvoiceFileActionHandler
  {
    protected override IGetInvoiceServiceAgentBase createServiceAgent()
    {
      return SmartResolver.GetInstance<IGetInvoiceFileServiceAgent>();
    }
  }
}
