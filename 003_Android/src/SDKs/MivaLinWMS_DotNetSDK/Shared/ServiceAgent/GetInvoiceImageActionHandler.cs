/*
 * Invoice handler variant that fetches the invoice image through its own resolved service agent.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
  public class GetInvoiceImageActionHandler : GetInvoiceActionHandlerBase, IGetInvoiceImageActionHandler
  {
    protected override IGetInvoiceServiceAgentBase createServiceAgent()
    {
      return SmartResolver.GetInstance<IGetInvoiceImageServiceAgent>();
    }
  }
}
