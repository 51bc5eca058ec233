/*
 * Service agent taking an order id; its callback receives the result as a byte array.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetInvoiceServiceAgentBase : IServiceAgentBase
    {
        void Initialize(long orderId, Action<byte[]> callback);
    }
}
