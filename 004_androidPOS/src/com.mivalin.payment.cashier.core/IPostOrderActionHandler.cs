/*
 * Declares a change-order action handler that is given an order id, its scanned items and an
 * optional error callback before it runs.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.payment.cashier.core
{
    public interface IPostOrderActionHandler : IChangeOrderActionHandler
    {
        void Initialize(long orderId, List<ScannedItem> scannedItems, Func<SmartException, bool> errorCallback = null);
    }
}
