/*
 * Service agent taking an order id and a device id; its callback receives a SmartOrder and a
 * Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IOrderRecoveryServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long deviceId, Action<SmartOrder, Shopper> callbackAction);
    }
}
