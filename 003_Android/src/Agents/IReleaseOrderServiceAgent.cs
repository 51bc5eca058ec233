/*
 * Service agent taking an order id; its callback receives a SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IReleaseOrderServiceAgent : IServiceAgentBase
    {
        void initialize(long orderId, Action<SmartOrder, Shopper> callbackAction);
    }
}
