/*
 * Sets up an order list either by store and cart barcode, optionally skipping error handling, or
 * by order id.
 */
namespace Shared
{
    public interface IOrderListActionHandler : IActionHandlerBase
    {
        void Initialize(long? storeId, string cartBarcode, bool skipErrorHandling = false);

        void Initialize(long orderId);
    }
}
