/*
 * Service agent taking uuid, wave barcode, store code and cart barcode strings; its callback
 * receives a SmartOrder and a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface ISdkOrderValidateServiceAgnet : IServiceAgentBase
    {
        void Initialize(string uuid, string waveBarcode, string storeCode, string cartBarcode, Action<SmartOrder, Shopper> callbackAction);
    }
}
