/*
 * Store-selection navigator that reports itself supported; forward goes to options when that step
 * is supported, otherwise to item scan, and back quits sampling.
 */
using Shared;
using MivaLin;

namespace com.mivalin.Sampling.core
{
    public class SamplingStoreSelectionNavigator : ISamplingStoreSelectionNavigator
    {
        public bool IsSupported() => true;

        /// <summary>
        /// Resolved at construction, so ISamplingNavigator must be registered before this navigator
        /// is created.
        /// </summary>
        ISamplingNavigator samplingNavigator = SmartResolver.GetInstance<ISamplingNavigator>();

        public void NavigateForeward()
        {
            if (SmartResolver.GetInstance<ISamplingOptionsNavigator>().IsSupported())
                samplingNavigator.NavigateToSamplingOptionsView();
            else
                samplingNavigator.NavigateToItemScanView();
        }

        public void NavigateBack()
        {
            SmartResolver.GetInstance<ISamplingNavigator>().QuitSampling();
        }
    }
}
