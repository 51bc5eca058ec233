namespace com.mivalin.devices.scale.api
{
	public enum DevicePowerState
	{
		Off,
		On,
		Reseting,
		Failed,
		POWERED_ON = On,
		Enabled = On
	}
}
