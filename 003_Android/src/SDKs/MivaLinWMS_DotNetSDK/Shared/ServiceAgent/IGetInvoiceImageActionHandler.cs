/*
 * Invoice handler variant that inherits its initialize contract from the base and adds nothing.
 */
namespace Shared
{
    public interface IGetInvoiceImageActionHandler : IGetInvoiceActionHandlerBase
    {
    }
}
