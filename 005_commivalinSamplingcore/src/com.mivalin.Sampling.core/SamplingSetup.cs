/*
 * Registers the sampling module's implementations with SmartResolver. Every contract is registered
 * with a factory delegate except the scan view model type, which is registered as a single
 * instance. Initialize must run before any of these contracts is resolved.
 * SamplingItemScanNavigator and SamplingStoreSelectionNavigator resolve ISamplingNavigator while
 * they are constructed.
 */
using com.mivalin.Sampling.core.Contract;
using Shared;
using MivaLin;

namespace com.mivalin.Sampling.core
{
    public class SamplingSetup
    {
        public void Initialize()
        {
            SmartResolver.RegisterType<IHistoricalWeightSignaturesActionHandler>(() => new HistoricalWeightSignaturesActionHandler());
            SmartResolver.RegisterType<IHistoricalWeightSignaturesServiceAgent>(() => new HistoricalWeightSignaturesServiceAgent());
            SmartResolver.RegisterType<IItemWeightSignatureActionHandler>(() => new ItemWeightSignatureActionHandler());
            SmartResolver.RegisterType<ISelectedWeightSignatureActionHandler>(() => new SelectedWeightSignatureActionHandler());
            SmartResolver.RegisterType<IRemoveWeightSignaturesActionHandler>(() => new RemoveWeightSignaturesActionHandler());
            SmartResolver.RegisterType<IAddWeightSignatureActionHandler>(() => new AddWeightSignatureActionHandler());
            SmartResolver.RegisterType<IGetCartActionHandler>(() => new GetCartActionHandler());

            SmartResolver.RegisterType<ISamplingItemScanNavigator>(() => new SamplingItemScanNavigator());
            // Options are bound to the skip navigator and store selection to the real one, so
            // IsSupported is false for options and true for store selection. The flow therefore
            // goes store selection, then item scan.
            SmartResolver.RegisterType<ISamplingOptionsNavigator>(() => new SamplingSkipOptionsNavigator());
            SmartResolver.RegisterType<ISamplingStoreSelectionNavigator>(() => new SamplingStoreSelectionNavigator());
            SmartResolver.RegisterType<ISamplingNavigator>(() => new SamplingNavigator());

            // getScanViewModel
            SmartResolver.RegisterSingleton<ISamplingGetScanViewModelType>( new ScanViewModelType() );

            SmartResolver.RegisterType<ISaveCartServiceAgent>(() => new SaveCartServiceAgent());
            SmartResolver.RegisterType<ISaveCartSampleActionHandler>(() => new SaveCartSampleActionHandler());
            SmartResolver.RegisterType<IGetWeightFromBoxActionHandler>(() => new GetWeightFromBoxActionHandler());
            SmartResolver.RegisterType<IGetWeightFromBoxServiceAgent>(() => new GetWeightFromBoxServiceAgent());
        }
    }
}
