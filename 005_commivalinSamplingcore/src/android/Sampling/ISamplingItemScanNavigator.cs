/*
 * Declares the forward and back steps of the sampling item scan flow.
 */
namespace com.mivalin.Sampling.core
{
    public interface ISamplingItemScanNavigator
    {
        void NavigateForeward();

        void NavigateBack();
    }
}
