/*
 * Service agent taking an order id; its callback receives the packages as a list of ScannedItem.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetOwnedPackagesServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, Action<List<ScannedItem>> callback);
    }
}
