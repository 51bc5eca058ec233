/*
 * Registers the sampling services with SmartResolver when essential setup runs. The deserializable
 * factories are registered first, then five singleton instances. The lifecycle manager comes last
 * because its field initializers resolve the inspectors as soon as it is constructed.
 */
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
    public class SamplingCoreEarlySetup : ISamplingCoreEarlySetup
    {
        public virtual void RegisterEssential()
        {
            RegisterSamplingDeserializables();
            SmartResolver.RegisterSingleton<ISamplingScanCartModelInspector>(new SamplingScanCartModelInspector());
            SmartResolver.RegisterSingleton<IWeightSignatureListModelInspector>(new WeightSignatureListModelInspector());
            SmartResolver.RegisterSingleton<ISelectedItemWeightSignatureModelInspector>(new SelectedItemWeightSignatureModelInspector());
            SmartResolver.RegisterSingleton<IStoreSelectionModelInspector>(new StoreSelectionModelInspector());
            // This must follow the inspector registrations, since constructing the manager
            // resolves those inspectors at once.
            SmartResolver.RegisterSingleton<ISamplingLifecycleManager>(new SamplingLifecycleManager());
        }

        void RegisterSamplingDeserializables()
        {
            // These use factory delegates rather than the prebuilt instances used for the
            // singletons.
            SmartResolver.RegisterType<IDeserializable<UnattachedSample>>(() => new UnattachedSample());
            SmartResolver.RegisterType<IDeserializable<ItemSampleResponse>>(() => new ItemSampleResponse());
        }
    }
}
