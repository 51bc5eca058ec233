/*
 * Service agent taking a SmartBarcode and a ScanCartAction; its callback receives the resulting
 * SmartOrder and Shopper.
 */
using System;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public interface IScanCartServiceAgent : IServiceAgentBase
    {
        void Initialize( com.mivalin.devices.api.SmartBarcode barcode, ScanCartAction action, Action<SmartOrder, Shopper> callbackAction);
    }
}
