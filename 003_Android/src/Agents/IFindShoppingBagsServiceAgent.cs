/*
 * Service agent taking a store id and a callback for a list of ShoppingBag; the callback is the
 * first parameter.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IFindShoppingBagsServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<List<ShoppingBag>> successCallback, long storeId);
    }
}
