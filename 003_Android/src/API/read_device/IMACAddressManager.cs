/*
 * Supplies the device's MAC address as a string.
 */
namespace com.mivalin.devices.api
{
	public interface IMACAddressManager
	{
		string getMACAddress();
	}
}
