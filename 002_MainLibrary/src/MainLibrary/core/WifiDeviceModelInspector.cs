/*
 * A device inspector whose Exit override does nothing on exit.
 */
using com.mivalin.Sampling.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class WifiDeviceModelInspector : DeviceModelInspectorBase
    {
        public override void Exit()
        {
        }
    }
}
