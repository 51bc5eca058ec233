/*
 * Bluetooth form of the device manager. Initialize takes the expected service identifiers, and
 * ScanForDevices takes a delay flag that defaults to false.
 */
using System.Collections.Generic;

namespace com.mivalin.devices.scale.api
{
	public interface IBluetoothManager : IRemoteDeviceManager<SmartBluetoothDevice, BluetoothDataRequest, BluetoothDataResponse>
	{
		void Initialize(List<string> expectedServices);
		void ScanForDevices(bool delay = false);
	}
}
