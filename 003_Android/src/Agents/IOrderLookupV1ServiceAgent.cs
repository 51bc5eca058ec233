/*
 * Obsolete agent that looks up an order by optional order and device ids; its callback receives
 * only a SmartOrder, with no Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    [Obsolete("OrderLookupV1 is deprecated, please use IOrderLookupServiceAgent instead. [3.14.0]")]
    public interface IOrderLookupV1ServiceAgent : IServiceAgentBase
    {
        void Initialize(long? orderId, long? deviceId, Action<SmartOrder> callbackAction);
    }
}
