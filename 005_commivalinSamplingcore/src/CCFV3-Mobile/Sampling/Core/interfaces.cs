/*
 * Declares contracts for a sampling flow: two navigators with identical forward and back methods,
 * action handlers and a service agent set up from carts or a barcode, and model inspectors. The
 * model inspectors extend both IBaseLifecycleModelInspector and ISavedStateOwner. Only signatures
 * are fixed here; every behavior comes from implementers.
 */
using Android.Runtime;
using com.mivalin.devices.api;
using Java.Lang;
using IDisposable = System.IDisposable;
using Boolean = System.Boolean;
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.Sampling.core
{
    public interface ISamplingOptionsNavigator
    {
        bool IsSupported();
        void NavigateForeward();
        void NavigateBack();
    }

    public interface ISaveCartSampleActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// Takes the carts with no result callback, unlike ISaveCartServiceAgent.initialize.
        /// </summary>
        void initialize(Cart[] carts);
    }

    public interface ISamplingScanCartModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        void SetCart(Cart cart);
        string cartId { get; }
        /// <summary>
        /// The numeric weight has a setter, while currentCartWeightStr has only a getter, so its
        /// text form comes from the implementer.
        /// </summary>
        double currentCartWeight { get; set; }
        string currentCartWeightStr { get; }
        bool didScanWave { get; set; }
        double scannedWaveWeight { get; set; }
        string scannedWaveWeightStr { get; }
        bool didChooseCartType { get; }
    }

    public interface ISamplingStoreSelectionNavigator
    {
        bool IsSupported();
        void NavigateForeward();
        void NavigateBack();
    }

    public interface ISelectedWeightSignatureActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// storeId is nullable and itemId defaults to null, so a caller can pass no store and leave
        /// out the item.
        /// </summary>
        void Initialize(long samplerId, SmartBarcode barcode, long? storeId, string itemId = null);
    }

    public interface ISelectedItemWeightSignatureModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        string ItemDescription { get; set; }
        int NumberOfSamples { get; set; }
        double AverageWeight { get; set; }
        string AverageWeightStr { get; }
        double STD { get; set; }
        string StdStr { get; }
        /// <summary>
        /// The setter exposes a mutable List, so callers can replace it or change it in place.
        /// </summary>
        List<Sample> Samples { get; set; }
        bool isEditMode { get; set; }
        string itemId { get; set; }
        SmartBarcode itemBarcode { get; set; }
        bool hasOutliers { get; }
        bool MarkOutlier();
    }

    public interface ISaveCartServiceAgent : MivaLin.ServiceAgent.IServiceAgentBase
    {
        /// <summary>
        /// The carts go in as an array, and the ids come back through cartIdsCallback as a
        /// List&lt;long&gt; rather than as a return value.
        /// </summary>
        void initialize(Shared.Cart[] carts, Action<List<long>> cartIdsCallback);
    }

    public interface IWeightSignatureListModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<ItemWeightSignatureHeader> weightSignatures { get; set; }
        ItemWeightSignatureHeader scannedItemWeightSignature { get; set; }
        ItemWeightSignatureHeader chosenItemWeightSignature { get; set; }
        Cart scannedCart { get; set; }
        string unattachedSampleBarcode { get; set; }
        void SyncWeightSignaturesWithSamples();
    }
}
