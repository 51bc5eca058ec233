namespace com.mivalin.devices.scale.api
{
	public enum DeviceConnectionState
	{
		Disconnected,
		Connecting,
		Connected,
		Disconnecting,
		ConnectionFailed
	}
}
