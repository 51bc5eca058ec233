/*
 * Wi-Fi form of the device manager, adding an Initialize step and a Ping whose callback receives a
 * Boolean.
 */
using System;

namespace com.mivalin.devices.scale.api
{
	public interface IWifiDeviceManager : IRemoteDeviceManager<SmartWifiDevice, WifiDeviceDataRequest, RemoteDeviceDataResponse>
	{
		void Initialize();

		void Ping(SmartWifiDevice device, Action<Boolean> callback);
	}
}
