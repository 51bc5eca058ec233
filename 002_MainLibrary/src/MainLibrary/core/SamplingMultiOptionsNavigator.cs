using com.mivalin.Sampling.core;
using Shared;
using MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
    // The add-sample options screen is shown (manual, scale...): after a choice go on to the item scan.
    public class SamplingMultiOptionsNavigator : ISamplingOptionsNavigator
    {
        public bool IsSupported() => true;

        public void NavigateForeward()
        {
            SmartResolver.GetInstance<ISamplingNavigator>().NavigateToItemScanView();
        }

        public void NavigateBack()
        {
            if (SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().IsSupported())
                SmartResolver.GetInstance<ISamplingNavigator>().NavigateToStoreSelectionView();
            else
                SmartResolver.GetInstance<ISamplingNavigator>().QuitSampling();
        }
    }
}
