/*
 * Service agent taking an order id, a list of BarcodeParameters and a removeAll flag; its callback
 * receives the resulting SmartOrder and Shopper.
 */
using System;
using System.Collections.Generic;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveMultipleItemsServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, List<BarcodeParameters> barcodeParameters, bool removeAll, Action<SmartOrder, Shopper> callbackAction);
    }
}
