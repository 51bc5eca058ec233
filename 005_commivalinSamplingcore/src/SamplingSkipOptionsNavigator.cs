/*
 * Options-step navigator that reports itself unsupported, so other navigators route around the
 * options view; both navigation methods do nothing.
 */
using Shared;

namespace com.mivalin.Sampling.core
{
    public class SamplingSkipOptionsNavigator : ISamplingOptionsNavigator
    {
        public bool IsSupported() => false;

        public void NavigateForeward()
        {
        }

        public void NavigateBack()
        {
        }
    }
}
