/*
 * Service agent taking a list of ScannedShoppingBag and an order id; its success callback receives
 * a SmartOrder and a Shopper.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveShoppingBagsServiceAgent : IServiceAgentBase
    {
        void Initialize(List<ScannedShoppingBag> bags, long orderId, Action<SmartOrder, Shopper> successCallback);
    }
}
