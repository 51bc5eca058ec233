/*
 * Gives a service agent an order id, department id, price and entry method, plus a callback that
 * takes a SmartOrder and a Shopper.
 */
using System;

using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IAddDepartmentItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long departmentId, double price, Shared.MivaLin.Model.BarcodeEntryMethod entryMethod, long? userId, Action<SmartOrder, Shared.Shopper> order, SmartBarcode smartBarcode = null);
    }
}
