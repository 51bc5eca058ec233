/*
 * Service agent given a SmartOrder, a Shopper and a Device; its callback receives a SmartOrder and
 * a Shopper in return.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IOrderSyncServiceAgent : IServiceAgentBase
    {
        void Initialize(SmartOrder smartOrder, Shopper shopper,
            Device device,
            Action<SmartOrder, Shopper> callbackAction);
    }
}
