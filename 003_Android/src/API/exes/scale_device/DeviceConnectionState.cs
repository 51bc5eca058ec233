/*
 * Connection states for remote devices; the uppercase members are aliases that hold the same
 * values as the earlier states, so they compare equal.
 */
namespace com.mivalin.devices.scale.api
{
	public enum DeviceConnectionState
	{
		Disconnected,
		Connecting,
		Connected,
		Disconnecting,
		ConnectionFailed,
		Error,
		ReConnecting,
		CONNECTING = Connecting,
		DEVICE_CONNECTING = Connecting,
		CONNECTION_FAILED = ConnectionFailed,
		DEVICE_CONNECTION_FAILED = ConnectionFailed,
		DEVICE_CONNECTED = Connected,
		DEVICE_DISCONNECTED = Disconnected,
		DEVICE_DISCONNECTING = Disconnecting
	}
}
