/*
 * Service agent taking a SmartBarcode, an optional store id and an optional entry action; its
 * callback comes before the entry action and receives a list of ItemWeightSignatureHeader.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IItemWeightSignatureServiceAgent : IServiceAgentBase
    {
        void Initialize(SmartBarcode barcode, long? storeId, Action<List<ItemWeightSignatureHeader>> callbackAction, BarcodeEntryAction? entryMethod);
    }
}
