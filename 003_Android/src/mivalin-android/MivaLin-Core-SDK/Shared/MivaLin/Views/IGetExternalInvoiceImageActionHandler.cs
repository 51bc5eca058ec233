/*
 * Marker contract for external invoice images, adding no members to IGetInvoiceActionHandlerBase.
 */
namespace Shared
{
    public interface IGetExternalInvoiceImageActionHandler : IGetInvoiceActionHandlerBase
    {
    }
}
