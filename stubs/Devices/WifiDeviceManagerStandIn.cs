// Stands in for the RBC Wi-Fi scale and the phone's network link to it (com.mivalin.devices.scale.api
// .IWifiDeviceManager): the scale is found at whatever IP address and port the user enters (ChooseIpView), answers
// a ping, connects (Connecting -> Connected, Disconnecting -> Disconnected) and answers each data request with the
// load last given by HostDevices.Weigh, as an RBC weight record. No network connection is made.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.mivalin.devices.scale.api;

namespace com.mivalin.devices.standin
{
    public class WifiDeviceManagerStandIn : IWifiDeviceManager
    {
        private SmartWifiDevice connected;

        public IRemoteDeviceListener<SmartWifiDevice> DeviceListener { get; set; }

        public IRemoteDeviceDataListener<RemoteDeviceDataResponse> DeviceDataListener { get; set; }

        public DevicePowerState PowerState { get; set; } = DevicePowerState.Off;

        // The phone's Wi-Fi is on.
        public void Initialize()
        {
            PowerState = DevicePowerState.On;
            HostDevices.Later(0, () => DeviceListener?.OnPowerStateChanged(PowerState));
        }

        public void Ping(SmartWifiDevice device, Action<Boolean> callback)
        {
            bool answers = Reachable(device);
            HostDevices.Later(200, () => callback(answers));
        }

        public List<SmartWifiDevice> getDevices()
        {
            return connected == null ? new List<SmartWifiDevice>() : new List<SmartWifiDevice> { connected };
        }

        // delay and timeout in seconds
        public void Connect(SmartWifiDevice device, int delay = 0, int timeout = 8)
        {
            if (connected != null && connected != device)
            {
                Disconnect();
            }
            device.state = DeviceConnectionState.Connecting;
            HostDevices.Later(0, () => DeviceListener?.OnConnectionChanged(device));
            bool answers = PowerState == DevicePowerState.On && Reachable(device);
            HostDevices.Later(answers ? delay * 1000 + 200 : timeout * 1000, () =>
            {
                if (device.state != DeviceConnectionState.Connecting)
                {
                    return;
                }
                device.state = answers ? DeviceConnectionState.Connected : DeviceConnectionState.ConnectionFailed;
                if (answers)
                {
                    connected = device;
                }
                DeviceListener?.OnConnectionChanged(device);
            });
        }

        public void Disconnect()
        {
            var device = connected;
            connected = null;
            if (device == null)
            {
                return;
            }
            device.state = DeviceConnectionState.Disconnecting;
            HostDevices.Later(0, () => DeviceListener?.OnConnectionChanged(device));
            HostDevices.Later(200, () =>
            {
                device.state = DeviceConnectionState.Disconnected;
                DeviceListener?.OnConnectionChanged(device);
            });
        }

        public void Close()
        {
            connected = null;
        }

        public void Read(WifiDeviceDataRequest request)
        {
            bool answers = connected != null;
            int grams = HostDevices.Grams;
            HostDevices.Later(answers ? 200 : request.timeout * 1000, () => DeviceDataListener?.OnReadDataComplete(answers
                ? new RemoteDeviceDataResponse(RemoteDeviceDataStatus.Success, WeightRecord(grams))
                : new RemoteDeviceDataResponse(RemoteDeviceDataStatus.Failed)));
        }

        public void Write(WifiDeviceDataRequest request)
        {
            var status = connected != null ? RemoteDeviceDataStatus.Success : RemoteDeviceDataStatus.Failed;
            HostDevices.Later(200, () => DeviceDataListener?.OnWriteDataComplete(new RemoteDeviceDataResponse(status)));
        }

        // The scale is wherever the user says: any IPv4 address or host name with a port 1-65535.
        private static bool Reachable(SmartWifiDevice device)
        {
            if (device == null || string.IsNullOrWhiteSpace(device.address) || device.port < 1 || device.port > 65535)
            {
                return false;
            }
            if (device.address.All(c => char.IsDigit(c) || c == '.'))
            {
                var parts = device.address.Split('.');
                return parts.Length == 4 && parts.All(p => p.Length > 0 && p.Length <= 3 && int.Parse(p) <= 255);
            }
            return Uri.CheckHostName(device.address) == UriHostNameType.Dns;
        }

        // An RBC answer: fields separated by '|'; the one before the last is the weight: unit;decimal exponent;digits
        // (kg with exponent -3, i.e. grams).
        private static byte[] WeightRecord(int grams)
        {
            return Encoding.UTF8.GetBytes("\u00010\u0003254\u00031\u0003LV01|RX02|STA7|GD07|kg;-3;" + grams + "|\r\n");
        }
    }
}
