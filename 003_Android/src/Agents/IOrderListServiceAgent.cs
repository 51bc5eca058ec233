/*
 * Service agent with two Initialize overloads: one takes an optional store id and a cart barcode,
 * the other takes an order id. Both deliver a list of OrderHeaderType.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IOrderListServiceAgent : IServiceAgentBase
    {
        void Initialize(long? storeId, string cartBarcode, Action<List<OrderHeaderType>> callbackAction);

        void Initialize(long orderId, Action<List<OrderHeaderType>> callbackAction);
    }
}
