/*
 * Empty marker interface for a scale device's remote data request.
 */
namespace com.mivalin.devices.scale.api
{
	public interface IRemoteDeviceDataRequest
	{
	}
}
