/*
 * Service agent taking an order id; its callback receives a dictionary from string keys to string
 * arrays.
 */
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IGetLinkedItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, Action<Dictionary<string, string[]> > callback);
    }
}
