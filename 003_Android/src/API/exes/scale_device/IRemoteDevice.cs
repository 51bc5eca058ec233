/*
 * Base device contract with a settable connection state; the generic device listeners and managers
 * use it as their constraint.
 */
namespace com.mivalin.devices.scale.api
{
	public interface IRemoteDevice
	{
		DeviceConnectionState state { get; set; }
	}
}
