/*
 * Callbacks that receive a RemoteDeviceDataResponse-derived response when a device read or write
 * finishes.
 */
namespace com.mivalin.devices.scale.api
{
	public interface IRemoteDeviceDataListener<TResponse> where TResponse : RemoteDeviceDataResponse
	{
		void OnReadDataComplete(TResponse response);

		void OnWriteDataComplete(TResponse response);
	}
}
