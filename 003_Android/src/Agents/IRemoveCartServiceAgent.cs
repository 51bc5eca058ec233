/*
 * Service agent taking an order id, a cart id and a removeAll flag; its callback receives a
 * SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveCartServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long cartId, bool removeAll, Action<SmartOrder, Shopper> callbackAction);
    }
}
