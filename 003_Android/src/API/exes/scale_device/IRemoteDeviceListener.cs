/*
 * Callbacks a device manager uses for power state changes, a list of discovered devices, and a
 * change in one device's connection.
 */
using System.Collections.Generic;

namespace com.mivalin.devices.scale.api
{
	public interface IRemoteDeviceListener<TDevice> where TDevice : IRemoteDevice
	{
		void OnPowerStateChanged(DevicePowerState newState);

		void OnDevicesDiscovered(List<TDevice> devices);

		void OnConnectionChanged(TDevice device);
	}
}
