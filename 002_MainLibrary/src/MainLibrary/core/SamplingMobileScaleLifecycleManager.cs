/*
 * Adds remote device state to the sampling lifecycle. Both save and restore run the base step
 * first and the resolved IRemoteDeviceModelInspector second. Restore reads in the same order that
 * save writes, so the two orders must stay matched.
 */
using com.mivalin.devices.scale.api;
using com.mivalin.Sampling.core;
using Shared;


namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingMobileScaleLifecycleManager : SamplingLifecycleManager
    {
        public override void SaveState(ISerializer serializer, int flags)
        {
            base.SaveState(serializer, flags);
            SmartResolver.GetInstance<IRemoteDeviceModelInspector>().SaveState(serializer, flags);
        }

        public override void RestoreState(IDeserializer deserializer)
        {
            base.RestoreState(deserializer);
            SmartResolver.GetInstance<IRemoteDeviceModelInspector>().RestoreState(deserializer);
        }
    }
}
