/*
 * Service agent taking a scanned barcode string and a device id; its callback receives the
 * resulting SmartOrder together with its Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    // RETRIEVE SMART ORDER DETAILS 
    public interface IOrderScanServiceAgent : IServiceAgentBase
    {
        void Initialize(
            string barcode,
            long deviceId,
            Action<SmartOrder, Shopper> callbackAction
        );
    }
}
