/*
 * Completes mobile-scale startup for WiFi scales by registering one RbcScaleChooser as the
 * singleton for both IRemoteScaleChooser and IRbcScaleChooser.
 */
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingWifiScaleCoreEarlySetup : SamplingMobileScaleCoreEarlySetup
    {
        protected override void RegisterRemoteScale()
        {
            var rbcScaleChooser = new RbcScaleChooser();
            SmartResolver.RegisterSingleton<IRemoteScaleChooser>(rbcScaleChooser);
            SmartResolver.RegisterSingleton<IRbcScaleChooser>(rbcScaleChooser);
        }
    }
}
