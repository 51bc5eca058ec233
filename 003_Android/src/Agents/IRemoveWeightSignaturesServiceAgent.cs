/*
 * Service agent taking samples, a sampler id, an item id, a SmartBarcode and an optional store id;
 * its callback receives a SampleItemWeightSignature.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IRemoveWeightSignaturesServiceAgent : IServiceAgentBase
    {
        void Initialize(List<Sample> samples, long samplerId, string itemId, SmartBarcode barcode, long? storeId, Action<SampleItemWeightSignature> callbackAction);
    }
}
