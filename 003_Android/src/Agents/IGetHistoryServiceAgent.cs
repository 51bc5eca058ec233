/*
 * Internal service agent taking a customer id; its callback receives a list of SmartOrder.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    internal interface IGetHistoryServiceAgent : IServiceAgentBase
    {
        void Initialize(string customerId, Action<List<SmartOrder>> callbackAction);
    }
}
