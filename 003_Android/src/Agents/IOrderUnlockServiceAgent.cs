/*
 * Service agent taking an order id and an optional user id; its success callback receives a
 * SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IOrderUnlockServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long? userId, Action<SmartOrder,Shopper> successCallback);
    }
}
