/*
 * Generic contract for managing one kind of remote device. Callers attach a device listener and a
 * data listener, then list devices, connect, read, write, disconnect and close. Reads and writes
 * take the request type, and results come through the data listener's response type.
 */
using System.Collections.Generic;

namespace com.mivalin.devices.scale.api
{
	public interface IRemoteDeviceManager<TDevice, TRequest, TResponse>
		where TDevice : IRemoteDevice
		where TRequest : IRemoteDeviceDataRequest
		where TResponse : RemoteDeviceDataResponse

	{
		IRemoteDeviceListener<TDevice> DeviceListener
		{
			get;
			set;
		}

		IRemoteDeviceDataListener<TResponse> DeviceDataListener
		{
			get;
			set;
		}

		DevicePowerState PowerState
		{
			get;
			set;
		}

		List<TDevice> getDevices();

		/// <summary>
		/// The delay and timeout defaults are 0 and 8; the contract does not fix their units.
		/// </summary>
		void Connect(TDevice device, int delay = 0, int timeout = 8);

		void Disconnect();

		void Close();

		void Read(TRequest request);

		void Write(TRequest request);
		
	}
}
