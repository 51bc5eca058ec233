/*
 * Offers two ways to set up a bag-adding service agent: from a list of scanned bags, or from
 * barcode entry parameters with a quantity.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IAddShoppingBagsServiceAgent : IServiceAgentBase
    {
        void Initialize(List<ScannedShoppingBag> bags, long orderId, Action<SmartOrder, Shared.Shopper> successCallback);

        void Initialize(BarcodeEntryParameters parameters, int qty, long orderId, Action<SmartOrder, Shared.Shopper> successCallback);
    }
}
