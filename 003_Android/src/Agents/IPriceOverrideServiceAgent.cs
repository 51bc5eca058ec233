/*
 * Service agent taking an order id, a scanned item, a new price and an optional user id; its
 * callback receives a SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IPriceOverrideServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, ScannedItem scannedItem, double newPrice, long? userId, Action<SmartOrder, Shopper> callbackAction);
    }
}
