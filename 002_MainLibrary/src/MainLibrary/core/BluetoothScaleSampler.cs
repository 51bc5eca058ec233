/*
 * Drives the weight display of a Bluetooth scale. Initialize registers the sampler as both
 * listeners on the shared IBluetoothManager and evaluates the connected device kept in
 * IRemoteDeviceModelInspector. GetWeightContinuously turns reading on and subscribes once the
 * device is connected. OnConnectionChanged stores each new device state and re-evaluates it.
 * OnReadDataComplete parses each notification, subtracts the tare and shows grams. Every change to
 * the bound properties goes through InvokeOnMainThread.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.scale.api;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
    // Reads the weight of the connected Bluetooth scale from the notifications of its Weight Measurement characteristic
    // (flags byte, then the weight as unsigned 16 bits little endian in 5 g steps when the SI bit is clear).
    public class BluetoothScaleSampler : IRemoteScaleSampler, IRemoteDeviceListener<SmartBluetoothDevice>, IRemoteDeviceDataListener<BluetoothDataResponse>
    {
        public ObservableProperty<string> FormattedWeight { get; set; } = new ObservableProperty<string>("");
        public ObservableProperty<string> ConfirmButtonTextKey { get; set; } = new ObservableProperty<string>("samplingChosenItemManualAddButton");
        public ObservableProperty<bool> EnableConfirmation { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> IsErrorText { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> SetZeroWeightEnabled { get; set; } = new ObservableProperty<bool>(false);
        /// <summary>
        /// This is a plain bool, not observable. It changes together with the other state in the
        /// three set*Text methods.
        /// </summary>
        public bool EnableReset { get; set; }

        /// <summary>
        /// One unit of the scale's raw weight is 5 g, so a raw 250 becomes 1250 g.
        /// </summary>
        private const int GramsPerUnit = 5;

        private Action<Action> InvokeOnMainThread;
        private IBluetoothManager manager;
        private IRemoteDeviceModelInspector remoteDeviceModelInspector;
        private Action addSampleAction;
        /// <summary>
        /// shouldReadWeight gates both subscribing and readings. After Stop, incoming notifications
        /// are ignored.
        /// </summary>
        private bool shouldReadWeight;
        /// <summary>
        /// isSubscribed prevents a second notification request while connected. Every non-connected
        /// state and power loss clear it, so the next connection subscribes again.
        /// </summary>
        private bool isSubscribed;
        /// <summary>
        /// lastWeight is the latest reading in grams before the tare; zeroOffset is the tare
        /// subtracted from each reading.
        /// </summary>
        private int lastWeight;
        private int zeroOffset;

        public void Initialize(Action<Action> invokeOnMainThread, Action addSampleAction)
        {
            shouldReadWeight = false;
            isSubscribed = false;
            InvokeOnMainThread = invokeOnMainThread;
            this.addSampleAction = addSampleAction;
            remoteDeviceModelInspector = SmartResolver.GetInstance<IRemoteDeviceModelInspector>();
            FormattedWeight.Set(LanguageUtils.LocalizedString("scaleDisconnected"));
            manager = SmartResolver.GetInstance<IBluetoothManager>();
            // The manager has one slot for each listener kind, and this sampler takes both, so
            // connection and data callbacks come here.
            manager.DeviceListener = this;
            manager.DeviceDataListener = this;
            // Reading is still off at this point, so a connected device is not subscribed yet.
            // Other states replace the "scaleDisconnected" text with their status.
            handleStateChange(remoteDeviceModelInspector.ConnectedDevice as SmartBluetoothDevice);
        }

        public void GetWeightContinuously()
        {
            shouldReadWeight = true;
            // Re-evaluating here subscribes right away when the scale is already connected,
            // without waiting for a connection change.
            handleStateChange(remoteDeviceModelInspector.ConnectedDevice as SmartBluetoothDevice);
        }

        public void Stop()
        {
            shouldReadWeight = false;
        }

        // Tares the scale: the weight now on it becomes zero.
        public void ResetScale()
        {
            // Example: with a raw 1250 g on the scale, the tare becomes 1250; a later reading of
            // 1500 g shows 250, and one of 1000 g shows -250.
            zeroOffset = lastWeight;
            setWeightText(0);
        }

        public void ConfirmButtonClicked()
        {
            // With Bluetooth off the button does nothing; OnPowerStateChanged has already disabled
            // it.
            if (manager.PowerState != DevicePowerState.POWERED_ON)
            {
                return;
            }
            var loadedDevice = remoteDeviceModelInspector.ConnectedDevice as SmartBluetoothDevice;
            if (loadedDevice == null)
            {
                return;
            }
            // Connected means the sample is added. Failed or disconnected means reconnecting,
            // which matches the "tryAgain" label that setErrorText sets. While connecting, nothing
            // happens.
            if (loadedDevice.state == DeviceConnectionState.DEVICE_CONNECTED)
            {
                addSampleAction?.Invoke();
            }
            else if (loadedDevice.state == DeviceConnectionState.DEVICE_CONNECTION_FAILED || loadedDevice.state == DeviceConnectionState.DEVICE_DISCONNECTED)
            {
                manager.Connect(loadedDevice, 0, 8);
            }
        }

        private void handleStateChange(SmartBluetoothDevice device)
        {
            if (device == null)
            {
                return;
            }
            switch (device.state)
            {
                case DeviceConnectionState.DEVICE_CONNECTED:
                    // The request asks for notifications of the Weight Measurement characteristic
                    // through its client configuration descriptor, so readings keep arriving in
                    // OnReadDataComplete.
                    if (shouldReadWeight && !isSubscribed)
                    {
                        isSubscribed = true;
                        manager.Read(new BluetoothDataRequest
                        {
                            serviceUuid = BluetoothScaleAttributes.SERVICE_UUID,
                            charateristicUuid = BluetoothScaleAttributes.WEIGHT_MEASUREMENT_UUID,
                            clientConfigUuid = BluetoothScaleAttributes.CLIENT_CHARACTERISTIC_CONFIG_UUID,
                            notify = true
                        });
                    }
                    break;
                case DeviceConnectionState.DEVICE_CONNECTING:
                    isSubscribed = false;
                    setWarningText(LanguageUtils.LocalizedString("samplingScaleConnecting"));
                    break;
                case DeviceConnectionState.DEVICE_CONNECTION_FAILED:
                    isSubscribed = false;
                    setErrorText(LanguageUtils.LocalizedString("samplingScaleConnectionError"), true);
                    break;
                // Disconnected and any other state end up here, with "tryAgain" enabled.
                default:
                    isSubscribed = false;
                    setErrorText(LanguageUtils.LocalizedString("samplingScaleDisconnected"), true);
                    break;
            }
        }

        // Grams, or null when the scale reports in imperial units.
        private int? parseWeight(byte[] data)
        {
            // The buffer needs at least the flags byte and two weight bytes. Flags bit 0 set means
            // imperial units, which gives null. Example: {0x00, 0xFA, 0x00} gives 250 units, so
            // 1250 g.
            if (data == null || data.Length < 3 || (data[0] & 1) != 0)
            {
                return null;
            }
            return (data[1] | (data[2] << 8)) * GramsPerUnit;
        }

        /// <summary>
        /// With enableConfirm true, the confirm button reads "tryAgain", and ConfirmButtonClicked
        /// then reconnects.
        /// </summary>
        private void setErrorText(string text, bool enableConfirm)
        {
            InvokeOnMainThread(() =>
            {
                FormattedWeight.Set(text);
                ConfirmButtonTextKey.Set(enableConfirm ? "tryAgain" : "samplingChosenItemManualAddButton");
                EnableConfirmation.Set(enableConfirm);
                EnableReset = false;
                IsErrorText.Set(true);
            });
        }

        private void setWarningText(string text)
        {
            InvokeOnMainThread(() =>
            {
                FormattedWeight.Set(text);
                ConfirmButtonTextKey.Set("samplingChosenItemManualAddButton");
                EnableConfirmation.Set(false);
                EnableReset = false;
                IsErrorText.Set(false);
            });
        }

        /// <summary>
        /// Grams are shown as a plain integer and enable both confirm and reset. Below the tare the
        /// value is negative.
        /// </summary>
        private void setWeightText(int grams)
        {
            InvokeOnMainThread(() =>
            {
                FormattedWeight.Set(grams.ToString());
                ConfirmButtonTextKey.Set("samplingChosenItemManualAddButton");
                EnableConfirmation.Set(true);
                EnableReset = true;
                IsErrorText.Set(false);
            });
        }

        public void OnPowerStateChanged(DevicePowerState newState)
        {
            // Any state other than POWERED_ON counts as off. The subscription flag is cleared so a
            // later connection subscribes again, and confirm is disabled.
            if (newState != DevicePowerState.POWERED_ON)
            {
                isSubscribed = false;
                setErrorText(LanguageUtils.LocalizedString("bluetoothOff"), false);
            }
        }

        public void OnDevicesDiscovered(List<SmartBluetoothDevice> devices)
        {
        }

        public void OnConnectionChanged(SmartBluetoothDevice device)
        {
            // The device is stored first so that Initialize, GetWeightContinuously and
            // ConfirmButtonClicked see its latest state.
            remoteDeviceModelInspector.ConnectedDevice = device;
            handleStateChange(device);
        }

        public void OnReadDataComplete(BluetoothDataResponse response)
        {
            // Readings are dropped when reading is off or the read failed, leaving the last text
            // in place.
            if (!shouldReadWeight || response.status != RemoteDeviceDataStatus.Success)
            {
                return;
            }
            int? weight = parseWeight(response.data);
            if (weight == null)
            {
                // An unreadable or imperial reading shows an error with confirm disabled, and
                // lastWeight keeps its previous value.
                setErrorText(LanguageUtils.LocalizedString("samplingScaleUnsupportedWeight"), false);
                return;
            }
            lastWeight = weight.Value;
            setWeightText(lastWeight - zeroOffset);
        }

        public void OnWriteDataComplete(BluetoothDataResponse response)
        {
        }
    }
}
