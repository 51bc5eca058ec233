/*
 * Sets up a lookup of one order by id, answering with a SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IAdminOrderLookupServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, Action<SmartOrder, Shared.Shopper> callbackAction);
    }
}
