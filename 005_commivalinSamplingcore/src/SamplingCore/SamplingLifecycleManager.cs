/*
 * Coordinates the sampling inspectors as a single unit. It tracks an initialized flag, and Reset
 * clears every inspector. It also saves and restores all inspector state through one serializer
 * stream, in a fixed order. The options and store-selection inspectors are called with
 * null-conditional access, so the manager still works when either one did not resolve.
 */
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
    public class SamplingLifecycleManager : ISamplingLifecycleManager
    {
        /// <summary>
        /// Field initializers run at construction, so these inspectors must already be registered
        /// when the manager is created.
        /// </summary>
        ISamplingScanCartModelInspector samplingScanCartModelInspector = SmartResolver.GetInstance<ISamplingScanCartModelInspector>();
        ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
        IWeightSignatureListModelInspector  weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
        ISamplingOptionsModelInspector samplingOptionsModelInspector = SmartResolver.GetInstance<ISamplingOptionsModelInspector>();
        IStoreSelectionModelInspector storeSelectionModelInspector = SmartResolver.GetInstance<IStoreSelectionModelInspector>();

        /// <summary>
        /// Set by Initialize and cleared by Reset. It is also the first value written to and read
        /// from the saved state.
        /// </summary>
        bool initialized;
        public void Initialize()
        {
            initialized = true;
        }
        public bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// The selected configuration is stored in the store-selection inspector, not in the
        /// manager.
        /// </summary>
        public void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration)
        {
            storeSelectionModelInspector.SetSelectedBUConfiguration(selectedBUConfiguration);
        }

        public SmartBUConfiguration GetSelectedBUConfiguration()
        {
            return storeSelectionModelInspector.GetSelectedBUConfiguration();
        }

        public void Reset()
        {
            samplingScanCartModelInspector.Clear();
            selectedItemWeightSignatureModelInspector.Clear();
            weightSignatureListModelInspector.Clear();
            // Null-conditional because these two inspectors may not have resolved.
            samplingOptionsModelInspector?.Clear();
            storeSelectionModelInspector?.Clear();
            // After Reset, SaveState writes only a false flag and no inspector data.
            initialized = false;
        }

        public virtual void SaveState(ISerializer serializer, int flags)
        {
            // The flag is written first so RestoreState can tell whether any inspector data
            // follows. When it is false, the stream holds nothing more.
            serializer.WriteBoolean(initialized);
            if (!initialized)
                return;
            // This write order must match the read order in RestoreState. Otherwise each inspector
            // would consume another's data.
            samplingScanCartModelInspector.SaveState(serializer, flags);
            selectedItemWeightSignatureModelInspector.SaveState(serializer, flags);
            weightSignatureListModelInspector.SaveState(serializer, flags);
            samplingOptionsModelInspector?.SaveState(serializer, flags);
            storeSelectionModelInspector?.SaveState(serializer, flags);
        }
        public virtual void RestoreState(IDeserializer deserializer)
        {
            // A false flag means nothing else was saved, so the inspectors keep their current
            // state.
            initialized = deserializer.ReadBoolean();
            if (!initialized)
                return;
            samplingScanCartModelInspector.RestoreState(deserializer);
            selectedItemWeightSignatureModelInspector.RestoreState(deserializer);
            weightSignatureListModelInspector.RestoreState(deserializer);
            samplingOptionsModelInspector?.RestoreState(deserializer);
            storeSelectionModelInspector?.RestoreState(deserializer);

        }
    }
}
