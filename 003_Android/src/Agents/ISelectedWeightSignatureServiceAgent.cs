/*
 * Service agent taking a sampler id, a SmartBarcode, an item id and an optional store id; its
 * callback receives a SampleItemWeightSignature.
 */
using System;
using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface ISelectedWeightSignatureServiceAgent : IServiceAgentBase
    {
        void Initialize(long samplerId, SmartBarcode barcode, string itemId, long? storeId, Action<SampleItemWeightSignature> callbackAction);
    }
}
