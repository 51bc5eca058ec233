/*
 * Service agent taking a bundle id; its callback receives a SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IDeleteBundleServiceAgent : IServiceAgentBase
    {
        void initialize(long bundleId, Action<SmartOrder, Shopper> callbackAction);
    }
}
