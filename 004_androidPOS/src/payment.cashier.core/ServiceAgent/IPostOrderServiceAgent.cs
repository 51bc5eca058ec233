/*
 * Service agent contract that takes an order id and scanned items and returns the resulting order
 * and shopper through a callback.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using Shared;

namespace com.mivalin.payment.cashier.core.ServiceAgent
{
    public interface IPostOrderServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, List<ScannedItem> scannedItems, Action<SmartOrder, Shopper> callbackAction);
    }
}
