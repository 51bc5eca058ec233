/*
 * Service agent taking a customer id, a device id and an existing card contract string; its
 * success callback receives a SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IValidateCustomerServiceAgent : IServiceAgentBase
    {
        void Initialize(string customerId, long deviceId, string existingCustomerCardContract, Action<SmartOrder, Shopper> successCallbackAction);
    }
}
