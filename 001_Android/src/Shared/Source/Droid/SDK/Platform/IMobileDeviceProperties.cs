/*
 * Reports the DeviceType of the device the app runs on.
 */
namespace Shared
{
    public interface IMobileDeviceProperties
    {
        DeviceType getDeviceType();
    }
}
