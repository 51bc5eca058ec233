namespace com.mivalin.devices.scale.api
{
	public enum DevicePowerState
	{
		Off,
		On,
		Reseting,
		Failed,
<<<<<<< HEAD
		Enabled = On,
		POWERED_ON = On
=======
		POWERED_ON = On,
		Enabled = On
>>>>>>> devices
	}
}
