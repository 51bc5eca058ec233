/*
 * Service agent taking an order id and the client's name, document name and email; its callback
 * receives a Boolean result.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface ISubmitDigitalInvoiceServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, string clientName, string cpfDocumentClientName, string clientEmail, Action<bool> callbackAction);
    }
}
