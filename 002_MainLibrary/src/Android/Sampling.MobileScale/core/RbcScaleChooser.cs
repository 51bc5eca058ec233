/*
 * Connects to a Wi-Fi scale by an address and port entered in a popup. The entry is pinged, then
 * connected, and on success the app navigates to the scan view. The working device passes between
 * callbacks through the shared remote device model, not a field. A saved "address:port" string
 * prefills the popup and is written back after a connection when the user asked to save it. A
 * failed ping or connection reopens the popup with the attempted values.
 */
using System;
using System.Collections.Generic;

using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class RbcScaleChooser : IRbcScaleChooser, IRemoteScaleChooser, IRemoteDeviceListener<SmartWifiDevice>
    {
        readonly string cacherIpAddressKey = "MivalinSampling_SavedIpAddress";

        private IWifiDeviceManager manager;
        private IRemoteDeviceModelInspector remoteDeviceModelInspector;

        private bool saveConnectionDetails;

        public void Initialize(Action<Action> invokeOnMainThread)
        {
            remoteDeviceModelInspector = SmartResolver.GetInstance<IRemoteDeviceModelInspector>();
            // A previous device survives only when the model says the connection should be kept.
            if (!remoteDeviceModelInspector.KeepDeviceConnection())
            {
                remoteDeviceModelInspector.ConnectedDevice = null;
            }

            manager = SmartResolver.GetInstance<IWifiDeviceManager>();
            manager.DeviceListener = this;
            manager.Initialize();

            ShowScaleChooser();
        }

        public void ScanButtonClicked()
        {
        }

        public void SettingsButtonClicked()
        {
        }

        private void ShowScaleChooser(SmartWifiDevice device)
        {
            ShowScaleChooser(new ChooseIpPrefs(true, device.address, device.port));
        }

        private void ShowScaleChooser(ChooseIpPrefs prefs = null)
        {
            var savedIpAddress = SmartResolver.GetInstance<ICacher>().GetString(cacherIpAddressKey);

            // Saved values are used only when no prefs were passed. Example: a stored value with
            // one colon splits into two parts, and a non-numeric port makes TryParse leave port at
            // 0. A value with no colon or more than one gives a length other than 2, and the popup
            // opens with null prefs.
            if (prefs == null && !string.IsNullOrEmpty(savedIpAddress))
            {
                var args = savedIpAddress.Split(":");
                if (args.Length == 2)
                {
                    var ipAddress = args[0];
                    int.TryParse(args[1], out var port);
                    prefs = new ChooseIpPrefs(false, ipAddress, port);
                }
            }
            SmartPopup.Instance.ShowChooseIp(prefs, IpPopupConfirmCallback);
        }

        private void IpPopupConfirmCallback(string ipAddress, int port, bool saveIpAddress)
        {
            saveConnectionDetails = saveIpAddress;

            HUD.Instance.Show("");
            var device = new SmartWifiDevice();
            // The device is put into the model before its fields are set; PingCallback reads it
            // back from there, and since it is the same object, the address and port are present.
            remoteDeviceModelInspector.ConnectedDevice = device;

            device.address = ipAddress;
            device.port = port;
            device.state = DeviceConnectionState.DEVICE_DISCONNECTED;

            manager.Ping(device, PingCallback);
        }

        private void PingCallback(bool success)
        {
            var device = remoteDeviceModelInspector.ConnectedDevice as SmartWifiDevice;
            if (success)
            {
                manager.Connect(device, 0, 2);
            }
            else
            {
                HUD.Instance.Hide();
                ShowScaleChooser(device);
            }
        }

        public void OnConnectionChanged(SmartWifiDevice device)
        {
            remoteDeviceModelInspector.ConnectedDevice = device;
            if (device.state == DeviceConnectionState.DEVICE_CONNECTED)
            {
                // If the connection is not to be kept, it is closed and the model cleared, but the
                // local device is still used below to save its address.
                if (!remoteDeviceModelInspector.KeepDeviceConnection())
                {
                    manager?.Disconnect();
                    manager?.Close();
                    remoteDeviceModelInspector.ConnectedDevice = null;
                }

                if (saveConnectionDetails)
                {
                    // Written as address:port, the format ShowScaleChooser splits on the colon.
                    SmartResolver.GetInstance<ICacher>().SaveString(cacherIpAddressKey, $"{device.address}:{device.port}");
                }
                HUD.Instance.Hide();

                SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType = AddSampleOptionType.FORM;
                SmartNavigator.Instance.Navigate(SmartResolver.GetInstance<ISamplingGetScanViewModelType>().getType(), null);
            }
            else if (device.state == DeviceConnectionState.DEVICE_DISCONNECTED || device.state == DeviceConnectionState.DEVICE_CONNECTION_FAILED)
            {
                HUD.Instance.Hide();
                // A plain disconnect only hides the progress indicator; a failed connection also
                // reopens the popup with the failed address and port.
                if (device.state == DeviceConnectionState.DEVICE_CONNECTION_FAILED)
                {
                    ShowScaleChooser(device);
                }
            }
        }

        public void OnDevicesDiscovered(List<SmartWifiDevice> devices)
        {
        }

        public void OnPowerStateChanged(DevicePowerState newState)
        {
        }
    }
}
