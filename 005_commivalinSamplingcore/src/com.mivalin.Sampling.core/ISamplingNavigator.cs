/*
 * Navigation contract for the sampling flow: parameterless methods that go to the item samples,
 * item scan, sampling options, wave scan, store selection and initial views, navigate as a
 * sampler, or quit sampling.
 */
namespace Shared
{
    public interface ISamplingNavigator
    {
        void NavigateToItemSamplesView();

        void NavigateToItemScanView();

        void NavigateToSamplingOptionsView();

        void NavigateToScanWaveView();

        void NavigateToStoreSelectionView();

        void QuitSampling();

        void NavigateAsSampler();

        void NavigateToInitialView();
    }
}
