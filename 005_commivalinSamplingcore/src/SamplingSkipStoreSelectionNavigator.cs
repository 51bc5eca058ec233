/*
 * Store-selection navigator that reports itself unsupported, so other navigators skip the store
 * step; both navigation methods do nothing.
 */
using Shared;

namespace com.mivalin.Sampling.core
{
    public class SamplingSkipStoreSelectionNavigator : ISamplingStoreSelectionNavigator
    {
        public bool IsSupported() => false;

        public void NavigateBack()
        {
        }

        public void NavigateForeward()
        {
        }
    }
}
