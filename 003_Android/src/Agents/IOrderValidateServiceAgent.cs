/*
 * Service agent taking an order id, a wave barcode, a cart number and a revalidate flag; its
 * callback receives a SmartOrder and a Shopper.
 */
using System;
using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IOrderValidateServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, string waveBarcode, int cartNumber, bool reValidate, Action<SmartOrder, Shopper> callbackAction);
    }
}
