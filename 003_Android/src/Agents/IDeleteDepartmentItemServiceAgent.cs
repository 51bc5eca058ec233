/*
 * Service agent taking an order id, a scanned item and that item's barcode entry method; its
 * callback receives a SmartOrder and a Shopper.
 */
using System;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public interface IDeleteDepartmentItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, Action<SmartOrder, Shopper> callbackAction);
    }
}
