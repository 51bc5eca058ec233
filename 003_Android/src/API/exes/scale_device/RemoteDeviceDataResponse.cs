/*
 * Two-valued status for a remote device data operation: Success or Failed.
 */
namespace com.mivalin.devices.scale.api
{
	public enum RemoteDeviceDataStatus
	{
		Success, Failed
	}
}
