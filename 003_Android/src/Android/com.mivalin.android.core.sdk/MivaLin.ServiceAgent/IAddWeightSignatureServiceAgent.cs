/*
 * Gives a service agent a measured weight, sampler, item, barcode and optional store, with a
 * callback that takes a SampleItemWeightSignature.
 */
using Shared;
using System;
using com.mivalin.devices.api;

namespace MivaLin.ServiceAgent
{
    public interface IAddWeightSignatureServiceAgent : IServiceAgentBase
    {
        void Initialize(double weight, long samplerId, string itemId, SmartBarcode barcode, long? storeId, Action<SampleItemWeightSignature> callbackAction);
    }
}
