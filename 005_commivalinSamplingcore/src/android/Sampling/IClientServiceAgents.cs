/*
 * Declares the setup contracts for the weight-signature, box-weight and cart service agents and
 * action handlers. Each type takes its inputs through an Initialize call. The two service agents
 * deliver their results through callbacks rather than return values.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using Shared;


namespace com.mivalin.Sampling.core
{
    using com.mivalin.devices.api;

    public interface IHistoricalWeightSignaturesServiceAgent : IServiceAgentBase
    {
        /// <summary>
        /// The callback receives the list of weight-signature headers for the operator, with a null
        /// storeId standing for no store.
        /// </summary>
        void Initialize(long operatorId, long? storeId, Action<List<ItemWeightSignatureHeader>> callback);
    }

    public interface IAddWeightSignatureActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// itemId is optional and defaults to null when a caller leaves it out.
        /// </summary>
        void Initialize(double weight, long samplerId, SmartBarcode barcode, long? storeId, string itemId = null);
    }

    public interface IItemWeightSignatureActionHandler : IActionHandlerBase
    {
        void Initialize(SmartBarcode barcode, long? storeId, BarcodeEntryAction? entryMethod);
    }

    public interface IRemoveWeightSignaturesActionHandler : IActionHandlerBase
    {
        void Initialize(List<Sample> samples, long samplerId, string itemId, SmartBarcode barcode, long? storeId);
    }

    public interface IGetWeightFromBoxServiceAgent : IServiceAgentBase
    {
        /// <summary>
        /// successCallback receives the weight found for the barcode as a double.
        /// </summary>
        void Initialize(string barcode, Action<double> successCallback);
    }

    public interface IGetWeightFromBoxActionHandler : IActionHandlerBase
    {
        void Initialize(string barcode);
    }

    public interface IHistoricalWeightSignaturesActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// The lowercase initialize name stands as it is here, so callers must use it.
        /// skipErrorHandling defaults to false.
        /// </summary>
        void initialize(long operatorId, long? storeId, bool skipErrorHandling = false);
    }

    public interface IGetCartActionHandler : IActionHandlerBase
    {
        void Initialize(SmartBarcode cartBarcode);
    }
}
