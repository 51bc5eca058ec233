/*
 * Exposes a single Reboot operation for the device.
 */
namespace com.mivalin.devices.api
{
	public interface IPowerManager
    {
		void Reboot();
    }
}
