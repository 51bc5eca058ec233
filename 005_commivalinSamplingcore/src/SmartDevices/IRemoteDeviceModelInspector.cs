/*
 * Lifecycle model contract holding a settable connected IRemoteDevice, with an Exit method and a
 * KeepDeviceConnection query returning a bool.
 */
using com.mivalin.devices.scale.api;

namespace Shared
{
    public interface IRemoteDeviceModelInspector : IBaseLifecycleModelInspector
    {
        IRemoteDevice ConnectedDevice { get; set; }

        void Exit();

        bool KeepDeviceConnection();
    }
}
