/*
 * Service agent taking a user id and an order id; its success callback receives a SmartOrder and a
 * Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IHijackOrderServiceAgent : IServiceAgentBase
    {
        void Initialize(long userId, long orderId, Action<SmartOrder, Shopper> successCallback);
    }
}
