/*
 * Service agent taking an order id, an operator user id and a ReasonType; its callback receives a
 * SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IValidationOverrideOrderServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long operatorUserId, ReasonType reason, Action<SmartOrder, Shopper> callback);
    }
}
