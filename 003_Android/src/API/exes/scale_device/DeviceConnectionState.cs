namespace com.mivalin.devices.scale.api
{
	public enum DeviceConnectionState
	{
		Disconnected,
		Connecting,
		Connected,
		Disconnecting,
		ConnectionFailed,
<<<<<<< HEAD
		Error,
		ReConnecting,
		CONNECTING = Connecting,
		DEVICE_CONNECTING = Connecting,
		CONNECTION_FAILED = ConnectionFailed,
		DEVICE_CONNECTION_FAILED = ConnectionFailed,
		DEVICE_CONNECTED = Connected,
		DEVICE_DISCONNECTED = Disconnected,
		DEVICE_DISCONNECTING = Disconnecting
=======
		ReConnecting,
		Error = ConnectionFailed,
		CONNECTING = Connecting,
		CONNECTION_FAILED = ConnectionFailed,
		DEVICE_CONNECTING = Connecting,
		DEVICE_CONNECTED = Connected,
		DEVICE_CONNECTION_FAILED = ConnectionFailed,
		DEVICE_DISCONNECTING = Disconnecting,
		DEVICE_DISCONNECTED = Disconnected
>>>>>>> devices
	}
}
