/*
 * Decides where the item scan step goes next and back.
 */
using Shared;

using com.mivalin.Sampling.core.Contract;
using MivaLin;

namespace com.mivalin.Sampling.core
{
    public class SamplingItemScanNavigator : ISamplingItemScanNavigator
    {
        /// <summary>
        /// Resolved once at construction, so ISamplingNavigator must already be registered when
        /// this navigator is created.
        /// </summary>
        ISamplingNavigator samplingNavigator = SmartResolver.GetInstance<ISamplingNavigator>();
        public void NavigateForeward()
        {
            // A chosen weight signature leads to its samples view; without one the flow moves on
            // to scanning a wave cart.
            if (SmartResolver.GetInstance<IWeightSignatureListModelInspector>().chosenItemWeightSignature != null)
                samplingNavigator.NavigateToItemSamplesView();
            else
                samplingNavigator.NavigateToScanWaveView();
        }
        public void NavigateBack()
        {
            // Back goes to the nearest earlier step that is supported, checking options first and
            // then store selection; if neither is supported, sampling is quit.
            if (SmartResolver.GetInstance<ISamplingOptionsNavigator>().IsSupported())
                samplingNavigator.NavigateToSamplingOptionsView();
            else if (SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().IsSupported())
                samplingNavigator.NavigateToStoreSelectionView();
            else
                SmartResolver.GetInstance<ISamplingNavigator>().QuitSampling();
        }
    }
}
