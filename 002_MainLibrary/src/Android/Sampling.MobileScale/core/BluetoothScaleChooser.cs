/*
 * Drives a Bluetooth scale selection popup. It asks the Bluetooth manager to scan with the scale
 * service UUID and mirrors power state, scan results and connection progress into the chooser
 * model the popup binds to. It then connects to the device the user picks. The class registers
 * itself as the manager's device listener, so events arrive through the On... callbacks, which
 * push model updates through the main-thread invoker. The stopped flag, set on dismissal, turns
 * later callbacks and user actions into no-ops. A connected device, whether new or already kept,
 * closes the popup and moves navigation to the scan view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class BluetoothScaleChooser : IBluetoothScaleChooser, IRemoteScaleChooser, IRemoteDeviceListener<SmartBluetoothDevice>
    {
        private Action<Action> InvokeOnMainThread;
        private IBluetoothManager manager;

        private IBluetoothDeviceChooserModelInspector modelInspector;
        private IRemoteDeviceModelInspector remoteDeviceModelInspector;
        private Action dismissScaleChooser;

        private bool stopped;

        public void Initialize(Action<Action> invokeOnMainThread)
        {
            // Resolved first because canMoveForward reads it; if a kept, connected device already
            // exists, the popup is skipped and none of the fields below are set.
            remoteDeviceModelInspector = SmartResolver.GetInstance<IRemoteDeviceModelInspector>();
            if (canMoveForward())
            {
                moveForward();
                return;
            }
            // Otherwise any earlier device is cleared, so the shared model only reflects a
            // connection made through this chooser.
            remoteDeviceModelInspector.ConnectedDevice = null;

            InvokeOnMainThread = invokeOnMainThread;
            // The popup hands back its own dismiss action through the third callback; it is stored
            // so OnConnectionChanged can close the popup after a successful connection.
            SmartPopup.Instance.ShowBluetoothDevicesPopup(
                DeviceSelected,
                OnDismiss,
                (Action dismiss) => { dismissScaleChooser = dismiss; },
                ScanButtonClicked
            );
            manager = SmartResolver.GetInstance<IBluetoothManager>();
            modelInspector = SmartResolver.GetInstance<IBluetoothDeviceChooserModelInspector>();

            stopped = false;

            // Starting state: not scanning, no scan button, selection off, and Bluetooth shown as
            // disabled until OnPowerStateChanged reports the adapter as powered on.
            modelInspector.IsScanning.Set(false);
            modelInspector.ScanButtonVisible.Set(false);
            modelInspector.ItemSelectionEnabed.Set(false);
            modelInspector.Title.Set(LanguageUtils.LocalizedString("bluetoothChooserTitle"));
            modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitle"));
            modelInspector.Devices.Set(new ObservableCollection<SmartBluetoothDevice>());
            modelInspector.IsBluetoothDisabled.Set(true);

            // The listener is assigned before Initialize so events raised from initialization
            // onward reach this class.
            manager.DeviceListener = this;
            manager.Initialize(new List<string> { BluetoothScaleAttributes.SERVICE_UUID });
        }

        public void ScanButtonClicked()
        {
            // Returns after dismissal, while a scan is running, or when the adapter is not powered
            // on. After OnDismiss the manager is null, and the null-conditional read then differs
            // from POWERED_ON, so that case also returns.
            if (stopped || modelInspector.IsScanning.Get() || manager?.PowerState != DevicePowerState.POWERED_ON)
            {
                return;
            }
            setScanningView();
            manager?.ScanForDevices(true);
        }

        private void DeviceSelected(int index)
        {
            if (stopped)
            {
                return;
            }

            // Selection stays locked until OnConnectionChanged reports a state other than
            // connecting or disconnecting, so a second tap cannot start a parallel connection.
            modelInspector.ItemSelectionEnabed.Set(false);

            // Devices left failed by an earlier attempt are reset to disconnected; writing each
            // back through the indexer raises a Replace change on the ObservableCollection so
            // bound rows refresh.
            for (var i = 0; i < modelInspector.Devices.Get().Count; i++)
            {
                var device = modelInspector.Devices.Get()[i];
                if (device.state == DeviceConnectionState.DEVICE_CONNECTION_FAILED)
                {
                    device.state = DeviceConnectionState.DEVICE_DISCONNECTED;
                    modelInspector.Devices.Get()[i] = device;
                }
            }

            // The index is applied to the manager's device list, not the model collection, so both
            // must keep the same order; a null manager short-circuits to a null device and no
            // connection.
            SmartBluetoothDevice newDevice = manager?.getDevices()[index];
            remoteDeviceModelInspector.ConnectedDevice = newDevice;

            if (newDevice != null)
            {
                manager.Connect(newDevice, 2, 8);
            }
        }

        private void OnDismiss()
        {
            // Set first so that callbacks arriving after dismissal return early;
            // OnDevicesDiscovered depends on this to avoid reading the manager once it is cleared
            // below.
            stopped = true;
            // When the connection is to be kept, the manager stays connected and listening; only
            // this chooser drops its reference.
            if (manager != null && !remoteDeviceModelInspector.KeepDeviceConnection())
            {
                manager.DeviceListener = null;
                manager.Disconnect();
                manager.Close();
            }
            manager = null;
        }

        private void setScanningView()
        {
            modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitleScanning"));
            modelInspector.IsBluetoothDisabled.Set(false);
            modelInspector.IsScanning.Set(true);
            modelInspector.ScanButtonVisible.Set(false);
        }

        public void OnPowerStateChanged(DevicePowerState newState)
        {
            if (stopped)
            {
                return;
            }

            // Every power change empties the list and locks selection; powered on starts a new
            // scan at once, and any other state shows the Bluetooth-off message.
            InvokeOnMainThread(() =>
            {
                modelInspector.ScanButtonVisible.Set(false);
                modelInspector.ItemSelectionEnabed.Set(false);
                modelInspector.Devices.Set(new ObservableCollection<SmartBluetoothDevice>());

                if (newState != DevicePowerState.POWERED_ON)
                {
                    modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothOff"));
                    modelInspector.IsBluetoothDisabled.Set(true);
                    modelInspector.IsScanning.Set(false);
                }
                else if (newState == DevicePowerState.POWERED_ON)
                {
                    setScanningView();
                    manager.ScanForDevices(true);
                }
            });
        }

        public void OnDevicesDiscovered(List<SmartBluetoothDevice> devices)
        {
            if (stopped || manager.PowerState != DevicePowerState.POWERED_ON)
            {
                return;
            }

            InvokeOnMainThread(() =>
            {
                modelInspector.IsScanning.Set(false);
                // Each discovery replaces the list with a copy of the reported devices instead of
                // merging.
                modelInspector.Devices.Set(new ObservableCollection<SmartBluetoothDevice>(devices));
                modelInspector.IsBluetoothDisabled.Set(false);

                if (modelInspector.Devices.Get().Count > 0)
                {
                    modelInspector.ItemSelectionEnabed.Set(true);
                    modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitle"));
                    modelInspector.ScanButtonVisible.Set(false);
                }
                else
                {
                    // An empty result shows the scan button so the user can start another scan
                    // through ScanButtonClicked.
                    modelInspector.ItemSelectionEnabed.Set(false);
                    modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitleNoItems"));
                    modelInspector.ScanButtonVisible.Set(true);
                }
            });
        }

        public void OnConnectionChanged(SmartBluetoothDevice device)
        {
            // Updated before the stopped check, so the shared model keeps tracking a kept
            // connection after the popup is gone.
            remoteDeviceModelInspector.ConnectedDevice = device;

            if (stopped)
            {
                return;
            }

            InvokeOnMainThread(() =>
            {
                // Example: DEVICE_CONNECTION_FAILED re-enables selection so another device can be
                // tried, while DEVICE_CONNECTING keeps it locked.
                var itemSelectionEnabled = device.state != DeviceConnectionState.DEVICE_CONNECTING && device.state != DeviceConnectionState.DEVICE_DISCONNECTING;
                modelInspector.ItemSelectionEnabed.Set(itemSelectionEnabled);

                // A device not in the current list gives -1, so only selection and navigation are
                // affected.
                var deviceIndex = modelInspector.Devices.Get().IndexOf(device);
                if (deviceIndex >= 0)
                {
                    modelInspector.Devices.Get()[deviceIndex] = device;
                }

                if (device.state == DeviceConnectionState.DEVICE_CONNECTED)
                {
                    dismissScaleChooser?.Invoke();
                    moveForward();
                }
            });
        }

        private bool canMoveForward()
        {
            var device = remoteDeviceModelInspector.ConnectedDevice;
            // All three conditions are needed; a connected device that is not to be kept is not
            // reused.
            return device != null && device.state == DeviceConnectionState.DEVICE_CONNECTED && remoteDeviceModelInspector.KeepDeviceConnection();
        }

        private void moveForward()
        {
            SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType = AddSampleOptionType.FORM;
            Type viewModelType = SmartResolver.GetInstance<ISamplingGetScanViewModelType>().getType();
            SmartNavigator.Instance.Navigate(viewModelType, null);
        }
    }
}
