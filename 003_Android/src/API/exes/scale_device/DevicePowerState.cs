/*
 * Device power states; Enabled and POWERED_ON are aliases that hold the same value as On.
 */
namespace com.mivalin.devices.scale.api
{
	public enum DevicePowerState
	{
		Off,
		On,
		Reseting,
		Failed,
		Enabled = On,
		POWERED_ON = On
	}
}
