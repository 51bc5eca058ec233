/*
 * Gives a service agent a scanned barcode, quantity and optional weight for an order, plus a
 * callback that takes a SmartOrder and a Shopper.
 */
using Shared;
using System;
using com.mivalin.devices.api;

namespace MivaLin.ServiceAgent
{
    public interface IAddScannedItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, SmartBarcode barcode, Shared.MivaLin.Model.BarcodeEntryMethod entryMethod, int quantity, double? weight, Action<SmartOrder, Shared.Shopper> callbackAction, string activationCode = null);
    }
}
