// Stands in for the phone's Bluetooth LE stack with the sampling scales in range (com.mivalin.devices.scale.api
// .IBluetoothManager): the adapter is on, discovery finds two stand-in scales, a connection goes
// Connecting -> Connected (Disconnecting -> Disconnected), and a read of the scale's characteristic answers with
// the load last given by HostDevices.Weigh (as a Weight Measurement); a read or write that asks for notifications
// gets every new load too.
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.devices.scale.api;

namespace com.mivalin.devices.standin
{
    public class BluetoothManagerStandIn : IBluetoothManager
    {
        private readonly List<SmartBluetoothDevice> devices = new List<SmartBluetoothDevice>
        {
            new SmartBluetoothDevice { name = "Stand-in scale 1", address = "02:4D:56:00:00:01", state = DeviceConnectionState.Disconnected },
            new SmartBluetoothDevice { name = "Stand-in scale 2", address = "02:4D:56:00:00:02", state = DeviceConnectionState.Disconnected }
        };
        private List<SmartBluetoothDevice> discovered = new List<SmartBluetoothDevice>();
        private SmartBluetoothDevice connected;
        private BluetoothDataRequest subscription;

        public IRemoteDeviceListener<SmartBluetoothDevice> DeviceListener { get; set; }

        public IRemoteDeviceDataListener<BluetoothDataResponse> DeviceDataListener { get; set; }

        public DevicePowerState PowerState { get; set; } = DevicePowerState.Off;

        // The scales advertise the scale service the app expects, so every one of them is a match.
        public void Initialize(List<string> expectedServices)
        {
            PowerState = DevicePowerState.On;
            HostDevices.Later(100, () => DeviceListener?.OnPowerStateChanged(PowerState));
        }

        public void ScanForDevices(bool delay = false)
        {
            HostDevices.Later(delay ? 1000 : 200, () =>
            {
                if (PowerState != DevicePowerState.On)
                {
                    return;
                }
                discovered = new List<SmartBluetoothDevice>(devices);
                DeviceListener?.OnDevicesDiscovered(new List<SmartBluetoothDevice>(discovered));
            });
        }

        public List<SmartBluetoothDevice> getDevices()
        {
            return discovered;
        }

        // delay and timeout in seconds
        public void Connect(SmartBluetoothDevice device, int delay = 0, int timeout = 8)
        {
            var scale = devices.FirstOrDefault(d => d.Equals((object)device));
            if (connected != null && connected != scale)
            {
                Disconnect();
            }
            device.state = DeviceConnectionState.Connecting;
            HostDevices.Later(0, () => DeviceListener?.OnConnectionChanged(device));
            if (scale == null || PowerState != DevicePowerState.On)
            {
                HostDevices.Later(timeout * 1000, () =>
                {
                    device.state = DeviceConnectionState.ConnectionFailed;
                    DeviceListener?.OnConnectionChanged(device);
                });
                return;
            }
            HostDevices.Later(delay * 1000 + 500, () =>
            {
                if (device.state != DeviceConnectionState.Connecting)
                {
                    return;
                }
                device.state = DeviceConnectionState.Connected;
                scale.state = DeviceConnectionState.Connected;
                connected = scale;
                DeviceListener?.OnConnectionChanged(device);
            });
        }

        public void Disconnect()
        {
            var device = connected;
            connected = null;
            subscription = null;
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
            subscription = null;
            HostDevices.WeightChanged -= OnWeightChanged;
        }

        public void Read(BluetoothDataRequest request)
        {
            Subscribe(request);
            // Whatever service and characteristic the request names, the answer carries the
            // scale's weight data, whereas a real GATT read returns the value of the
            // characteristic it asks for.
            HostDevices.Later(100, () => DeviceDataListener?.OnReadDataComplete(Answer(request, HostDevices.Grams)));
        }

        public void Write(BluetoothDataRequest request)
        {
            Subscribe(request);
            // The request's data goes nowhere: the answer is Success whenever a scale is
            // connected, whereas a real GATT write delivers the bytes to the named characteristic.
            HostDevices.Later(100, () => DeviceDataListener?.OnWriteDataComplete(
                new BluetoothDataResponse(connected != null ? RemoteDeviceDataStatus.Success : RemoteDeviceDataStatus.Failed, request.serviceUuid, request.charateristicUuid)));
        }

        private void Subscribe(BluetoothDataRequest request)
        {
            if (connected != null && (request.notify || request.indicate))
            {
                subscription = request;
                HostDevices.WeightChanged -= OnWeightChanged;
                HostDevices.WeightChanged += OnWeightChanged;
            }
        }

        private void OnWeightChanged(int grams)
        {
            var request = subscription;
            if (request != null && connected != null)
            {
                HostDevices.Later(100, () => DeviceDataListener?.OnReadDataComplete(Answer(request, grams)));
            }
        }

        private BluetoothDataResponse Answer(BluetoothDataRequest request, int grams)
        {
            if (connected == null)
            {
                return new BluetoothDataResponse(RemoteDeviceDataStatus.Failed, request.serviceUuid, request.charateristicUuid);
            }
            return new BluetoothDataResponse(RemoteDeviceDataStatus.Success, request.serviceUuid, request.charateristicUuid, WeightData(grams));
        }

        // The scale's Weight Measurement characteristic (Bluetooth Weight Scale service): a flags byte (0: SI units,
        // nothing optional) and the weight as unsigned 16 bits, little endian, in steps of 5 g.
        private static byte[] WeightData(int grams)
        {
            int steps = Math.Max(0, Math.Min(ushort.MaxValue, (int)Math.Round(grams / 5.0)));
            return new byte[] { 0, (byte)(steps & 0xFF), (byte)(steps >> 8) };
        }
    }
}
