/*
 * Extends core startup for mobile scales: after the base essentials it registers a sampling
 * options inspector and a mobile-scale lifecycle manager as singletons, then lets a subclass
 * register its scale chooser.
 */
using Shared;
using com.mivalin.Sampling.core;
using com.mivalin.devices.scale.api;

namespace com.mivalin.Sampling.MobileScale.core
{
    public abstract class SamplingMobileScaleCoreEarlySetup : SamplingCoreEarlySetup
    {
        public override void RegisterEssential()
        {
            base.RegisterEssential();
            SmartResolver.RegisterSingleton<ISamplingOptionsModelInspector>(new SamplingOptionsModelInspector());
            SmartResolver.RegisterSingleton<ISamplingLifecycleManager>(new SamplingMobileScaleLifecycleManager());
            RegisterRemoteScale();
        }

        /// <summary>
        /// Called last in RegisterEssential; each subclass registers the chooser for its own scale
        /// type here.
        /// </summary>
        protected abstract void RegisterRemoteScale();
    }
}
