/*
 * Action handler contract that starts post-order processing for an order's scanned items, with an
 * optional error callback.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace com.mivalin.payment.cashier.core
{
    public interface IPostOrderActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, List<ScannedItem> scannedItems, Func<SmartException, bool> errorCallback = null);
    }
}
