// Stands in for the phone's own device facts (Shared.MivaLin.Interfaces.IDeviceManager): identity, network
// address, MAC address, cradle, battery and charging, location. Plain values; the battery ones are updated by the
// app's ChargerListener from the battery broadcasts.
using Shared;
using Shared.MivaLin.Interfaces;

namespace com.mivalin.devices.standin
{
    public class DeviceManagerStandIn : IDeviceManager
    {
        public string deviceId { get; set; } = "STANDIN-0001";
        public int batteryPercent { get; set; } = 100;
        public int batteryHealth { get; set; } = 100;
        public bool isCharging { get; set; } = true;
        public string ipAddress { get; set; } = "127.0.0.1";
        public string cradleId { get; set; }
        public string macAddress { get; set; } = "02:00:00:00:00:01";
        public Location location { get; set; } = new Location(0, 0, 0);
    }
}
