/*
 * Opens the sampling options screen by running the base navigation step first, then navigating to
 * SamplingOptionsViewModel with a null argument.
 */
using com.mivalin.Sampling.core;
using Shared;


namespace com.mivalin.Sampling.MobileScale.core
{
    public class MobileScaleSamplingNavigator : SamplingNavigator
    {
        public override void NavigateToSamplingOptionsView()
        { 
            base.NavigateToSamplingOptionsView();
            SmartNavigator.Instance.Navigate<SamplingOptionsViewModel>(null);
        }
    }
}
