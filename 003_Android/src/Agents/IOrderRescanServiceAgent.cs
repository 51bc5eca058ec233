/*
 * Service agent taking an order id and a callback that has no arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IOrderRescanServiceAgent : IServiceAgentBase
    {
        void initialize(long orderId, Action callback);
    }
}
