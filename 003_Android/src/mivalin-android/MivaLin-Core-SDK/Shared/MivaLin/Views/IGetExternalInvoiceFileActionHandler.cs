/*
 * Marker contract for external invoice files, adding no members to IGetInvoiceActionHandlerBase.
 */
namespace Shared
{
    public interface IGetExternalInvoiceFileActionHandler : IGetInvoiceActionHandlerBase
    {
    }
}
