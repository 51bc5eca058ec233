/*
 * Holds readable and writable device status: identity, battery level, health and charging, network
 * addresses, cradle id and location.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IDeviceManager
    {
        string deviceId { get; set; }
        int batteryPercent { get; set; }
        int batteryHealth { get; set; }
        bool isCharging { get; set; }
        string ipAddress { get; set; }
        string cradleId { get; set; }
        string macAddress { get; set; }
        Location location { get; set; }
    }
}
