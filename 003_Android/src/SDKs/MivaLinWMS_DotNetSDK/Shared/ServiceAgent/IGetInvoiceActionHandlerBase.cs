/*
 * Shared base for invoice action handlers: it is initialized with an order id and a callback that
 * receives bytes.
 */
using System;

namespace Shared
{
    public interface IGetInvoiceActionHandlerBase : IActionHandlerBase
    {
        void initialize(long orderId, Action<byte[]> successCallback);
    }
}
