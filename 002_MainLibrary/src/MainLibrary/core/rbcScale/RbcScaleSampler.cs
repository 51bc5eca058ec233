/*
 * Drives a remote scale through a Wi-Fi device manager as a self-sustaining polling loop and
 * mirrors the result into observable properties for a UI. Initialize registers this object as the
 * manager's device and data listener, and handleStateChange then issues either a read or a
 * connect, based on the stored device's state, the power state and the flags. Each finished read
 * schedules the next pass after a delay, and each unsuccessful connection change schedules a retry
 * after a delay. The loop runs until Stop sets the stopped flag and cancels the pending delays.
 */
using System;
using System.Text;
using com.mivalin.devices.scale.api;
using System.Threading;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{

    public class RbcScaleSampler : IRemoteScaleSampler, IRemoteDeviceListener<SmartWifiDevice>, IRemoteDeviceDataListener<RemoteDeviceDataResponse>
    {
        public ObservableProperty<string> FormattedWeight { get; set; } = new ObservableProperty<string>("");
        public ObservableProperty<string> ConfirmButtonTextKey { get; set; } = new ObservableProperty<string>("samplingChosenItemManualAddButton");
        public ObservableProperty<bool> EnableConfirmation { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> IsErrorText { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> SetZeroWeightEnabled { get; set; } = new ObservableProperty<bool>(false);
        public bool EnableReset { get; set; }

        private Action<Action> InvokeOnMainThread;
        private IWifiDeviceManager manager;
        /// <summary>
        /// Set to true only by GetWeightContinuously. While it is false, handleStateChange can
        /// connect but never reads.
        /// </summary>
        private bool shouldReadWeight;
        /// <summary>
        /// Prevents overlapping reads. It is set just before manager.Read and cleared on read
        /// completion, on a non-connected state change, after the retry delay and in Stop.
        /// </summary>
        private bool isReadingWeight;
        private bool stopped;
        /// <summary>
        /// Sent unchanged as the header of every read request.
        /// </summary>
        private readonly byte[] header = new byte[]{1, 48, 3, 50, 53, 52, 3, 49, 3, 73, 63, 76, 86, 48, 49, 124,
                82, 88, 48, 50, 124, 83, 84, 65, 55, 124, 71, 68, 48, 55, 124, 76, 88, 48, 50, 13, 10};
        /// <summary>
        /// Incremented only on Error changes and capped at maxConnnectionAttempts. At 10,
        /// CanConnect turns false, so retries stop until a Connected change or the try-again button
        /// resets the count.
        /// </summary>
        private int connnectionAttemptCount;
        private readonly int maxConnnectionAttempts = 10;
        /// <summary>
        /// A new source is created for each delay, so Stop cancels only the most recent one of each
        /// kind.
        /// </summary>
        private CancellationTokenSource weightDelayCancellationToken;
        private CancellationTokenSource unsuccessfulConnectionDelayCancellationToken;
        private IRemoteDeviceModelInspector remoteDeviceModelInspector;
        private Action addSampleAction;

        /// <summary>
        /// Must run before any other method, because it resolves the manager and the inspector.
        /// shouldReadWeight is false here, so the final handleStateChange can at most start a
        /// connection. The listeners are assigned before manager.Initialize.
        /// </summary>
        public void Initialize(Action<Action> invokeOnMainThread, Action addSampleAction)
        {
            stopped = false;
            connnectionAttemptCount = 0;
            remoteDeviceModelInspector = SmartResolver.GetInstance<IRemoteDeviceModelInspector>();
            InvokeOnMainThread = invokeOnMainThread;
            this.addSampleAction = addSampleAction;
            FormattedWeight.Set(LanguageUtils.LocalizedString("scaleDisconnected"));
            var loadedDevice = remoteDeviceModelInspector.ConnectedDevice as SmartWifiDevice;
            shouldReadWeight = false;
            manager = SmartResolver.GetInstance<IWifiDeviceManager>();
            manager.DeviceListener = this;
            manager.DeviceDataListener = this;
            manager.Initialize();
            handleStateChange(loadedDevice);
        }

        /// <summary>
        /// If the device is already connected this starts the first read; otherwise it tries to
        /// connect. Reading then begins from OnConnectionChanged once the state becomes Connected.
        /// </summary>
        public void GetWeightContinuously()
        {
            stopped = false;
            shouldReadWeight = true;
            var loadedDevice = remoteDeviceModelInspector.ConnectedDevice as SmartWifiDevice;
            handleStateChange(loadedDevice);
        }

        /// <summary>
        /// Cancelling both delays stops the loop's self-scheduling. A read completion that arrives
        /// later still starts a new delay, but that continuation returns because stopped is set.
        /// </summary>
        public void Stop()
        {
            stopped = true;
            weightDelayCancellationToken?.Cancel();
            unsuccessfulConnectionDelayCancellationToken?.Cancel();
            shouldReadWeight = false;
            isReadingWeight = false;
        }

        public void ResetScale()
        {
        }

        /// <summary>
        /// Serves as both the add-sample button and the try-again button. Try-again is the Error
        /// state with attempts exhausted, which is exactly when setErrorText showed "tryAgain".
        /// Marking the device Disconnected lets ShouldConnect accept it and starts a fresh round of
        /// up to 10 attempts.
        /// </summary>
        public void ConfirmButtonClicked()
        {
            if (!stopped && !isReadingWeight && manager.PowerState == DevicePowerState.Enabled)
            {
                var loadedDevice = remoteDeviceModelInspector.ConnectedDevice as SmartWifiDevice;
                if (loadedDevice.state == DeviceConnectionState.Connected)
                {
                    addSampleAction?.Invoke();
                }
                else if (loadedDevice.state == DeviceConnectionState.Error && connnectionAttemptCount >= maxConnnectionAttempts)
                {
                    connnectionAttemptCount = 0;
                    loadedDevice.state = DeviceConnectionState.Disconnected;
                    handleStateChange(loadedDevice);
                }
            }
        }

        /// <summary>
        /// Also checked inside readWeight and OnReadDataComplete, so responses that arrive after
        /// Stop or a disconnect are not shown.
        /// </summary>
        private bool CanReadWeight()
        {
            var loadedDevice = remoteDeviceModelInspector.ConnectedDevice;
            return !stopped && loadedDevice != null && !isReadingWeight && manager.PowerState == DevicePowerState.Enabled
                && loadedDevice.state == DeviceConnectionState.Connected;
        }

        private bool ShouldReadWeight()
        {
            return shouldReadWeight && CanReadWeight();
        }

        /// <summary>
        /// Excludes Connecting and ReConnecting so that no second Connect is issued while one is
        /// pending. Connected passes here; ShouldConnect narrows the check to Disconnected or
        /// Error. OnConnectionChanged uses this broader check to decide whether to schedule a
        /// retry.
        /// </summary>
        private bool CanConnect()
        {
            var loadedDevice = remoteDeviceModelInspector.ConnectedDevice;
            return !stopped && connnectionAttemptCount < maxConnnectionAttempts && loadedDevice != null && manager.PowerState == DevicePowerState.Enabled
                && loadedDevice.state != DeviceConnectionState.Connecting && loadedDevice.state != DeviceConnectionState.ReConnecting;
        }

        private bool ShouldConnect()
        {
            var loadedDevice = remoteDeviceModelInspector.ConnectedDevice;
            return CanConnect() && (loadedDevice.state == DeviceConnectionState.Disconnected || loadedDevice.state == DeviceConnectionState.Error);
        }

        /// <summary>
        /// Reading takes precedence over connecting. If neither applies, for example when connected
        /// with reading off or when attempts are exhausted, nothing happens until another event
        /// arrives.
        /// </summary>
        private void handleStateChange(SmartWifiDevice device)
        {
            if (ShouldReadWeight())
            {
                readWeight();
            }
            else if (ShouldConnect())
            {
                manager.Connect(device, 0, 8);
            }
        }

        /// <summary>
        /// ContinueWith runs the continuation even after cancellation, so it checks t.IsCanceled
        /// itself. Awaiting the continuation's task therefore does not throw on cancel.
        /// </summary>
        private async void sleepAfterUnsuccessfulConnection()
        {
            unsuccessfulConnectionDelayCancellationToken = new CancellationTokenSource();
            await Task.Delay(TimeSpan.FromSeconds(2), unsuccessfulConnectionDelayCancellationToken.Token).ContinueWith(t =>
            {
                if (t.IsCanceled || stopped)
                {
                    return;
                }
                var loadedDevice = remoteDeviceModelInspector.ConnectedDevice as SmartWifiDevice;
                isReadingWeight = false;
                handleStateChange(loadedDevice);
            });
        }

        /// <summary>
        /// Every read completion lands here, so this 1.8 second delay sets the polling interval:
        /// read, complete, wait, read again.
        /// </summary>
        private async void sleepAfterWeightReceived()
        {
            weightDelayCancellationToken = new CancellationTokenSource();
            await Task.Delay(TimeSpan.FromSeconds(1.8), weightDelayCancellationToken.Token).ContinueWith(t =>
            {
                if (t.IsCanceled || stopped)
                {
                    return;
                }
                var loadedDevice = remoteDeviceModelInspector.ConnectedDevice as SmartWifiDevice;
                handleStateChange(loadedDevice);
            });
        }

        private void readWeight()
        {
            if (!CanReadWeight())
            {
                return;
            }
            // Set before Read so that a handleStateChange arriving in the meantime cannot send a
            // second request.
            isReadingWeight = true;
            var deviceData = new WifiDeviceDataRequest();
            deviceData.header = this.header;
            deviceData.timeout = 3;
            manager.Read(deviceData);
        }

        /// <summary>
        /// Connected leaves the display unchanged, because weight text arrives through
        /// OnReadDataComplete instead.
        /// </summary>
        private void setWeight(DeviceConnectionState deviceState)
        {
            if (stopped)
            {
                return;
            }
            switch (deviceState)
            {
                case DeviceConnectionState.Connecting:
                case DeviceConnectionState.ReConnecting:
                    setWarningText(LanguageUtils.LocalizedString("samplingScaleConnecting"));
                    break;
                case DeviceConnectionState.Error:
                    setErrorText(LanguageUtils.LocalizedString("samplingScaleConnectionError"), true);
                    break;
                case DeviceConnectionState.Connected:
                    break;
                case DeviceConnectionState.Disconnected:
                    setErrorText(LanguageUtils.LocalizedString("samplingScaleDisconnected"), false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When enableConfirm is true, the button switches to the try-again key, and
        /// ConfirmButtonClicked treats it as a reconnect.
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

        private void setWeightText(string text)
        {
            InvokeOnMainThread(() =>
            {
                FormattedWeight.Set(text);
                ConfirmButtonTextKey.Set("samplingChosenItemManualAddButton");
                EnableConfirmation.Set(true);
                EnableReset = false;
                IsErrorText.Set(false);
            });
        }

        /// <summary>
        /// Returns "" when there is no data, fewer than two blocks, no ';' in the row, or a unit
        /// other than kg. OnReadDataComplete shows that as an unsupported weight. Example:
        /// "A|kg;-2;1234|" splits into ["A","kg;-2;1234",""], so the row taken is "kg;-2;1234".
        /// </summary>
        private string parseOutput(byte[] output)
        {
            var weight = "";
            if (output != null && output.Length > 0)
            {
                var parsed = Encoding.UTF8.GetString(output);
                var blocks = parsed.Split("|");
                if (blocks.Length >= 2)
                {
                    var weightRow = blocks[blocks.Length - 2];
                    var weightRowAttrs = weightRow.Split(";");
                    if (weightRowAttrs.Length > 1)
                    {
                        weight = convertToGr(weightRowAttrs);
                        if (weight == null)
                        {
                            // Invalid weight type
                            return "";
                        }
                    }
                }
            }
            return weight;
        }

        /// <summary>
        /// Field 0 is the unit (compared case-insensitively), field 1 the decimal count with its
        /// sign dropped, and the last field the digit string. The digits are padded or trimmed to
        /// exactly three decimals, which gives whole grams. Example: ["kg","-2","1234"] is 12.34
        /// kg; one zero is appended, giving "12340". With "-4" and "123456", one character is
        /// dropped, giving "12345". A non-numeric field 1 makes int.Parse throw.
        /// </summary>
        private string convertToGr(string[] weightRowAttrs)
        {
            var type = weightRowAttrs[0];
            var weight = weightRowAttrs[weightRowAttrs.Length - 1];
            if (type.ToLower().Equals("kg"))
            {
                var decimalPosition = int.Parse(weightRowAttrs[1]);
                decimalPosition = decimalPosition < 0 ? decimalPosition * -1 : decimalPosition;
                var numberOfZerosToAdd = 3 - decimalPosition;
                for (var i = 0; i < numberOfZerosToAdd; i++)
                {
                    weight = weight + "0";
                }
                var numberOfCharactersToRemove = decimalPosition - 3;
                for (var i = 0; i < numberOfCharactersToRemove; i++)
                {
                    weight = weight.Substring(0, weight.Length - 1);
                }
            }
            else
                return null;
            return weight;
        }

        public void OnPowerStateChanged(DevicePowerState newState)
        {
        }

        public void OnDevicesDiscovered(System.Collections.Generic.List<SmartWifiDevice> devices)
        {
        }

        /// <summary>
        /// Storing the device first means every later Can/Should check sees the new state.
        /// </summary>
        public void OnConnectionChanged(SmartWifiDevice device)
        {
            remoteDeviceModelInspector.ConnectedDevice = device;
            if (device.state == DeviceConnectionState.Connected)
            {
                connnectionAttemptCount = 0;
                handleStateChange(device);
                return;
            }
            else if (device.state == DeviceConnectionState.Error && connnectionAttemptCount < maxConnnectionAttempts)
            {
                connnectionAttemptCount++;
            }
            // Reached for every non-connected state. A Disconnected state with attempts left is
            // retried silently after 2 seconds, without updating the text. Example: the 10th Error
            // raises the count to 10, CanConnect fails, and the error text with try-again is
            // shown.
            isReadingWeight = false;
            if (CanConnect())
            {
                sleepAfterUnsuccessfulConnection();
            }
            else
            {
                setWeight(device.state);
            }
        }

        public void OnReadDataComplete(RemoteDeviceDataResponse response)
        {
            // Cleared first so that CanReadWeight can pass. A failed status or a stopped sampler
            // leaves the display as it is, but the next poll is still scheduled below.
            isReadingWeight = false;
            if (CanReadWeight() && response.status == RemoteDeviceDataStatus.Success)
            {
                var weightText = parseOutput(response.data);
                if (!string.IsNullOrEmpty(weightText))
                {
                    setWeightText(weightText);
                }
                else
                {
                    setErrorText(LanguageUtils.LocalizedString("samplingScaleUnsupportedWeight"), false);
                }
            }
            sleepAfterWeightReceived();
        }

        public void OnWriteDataComplete(RemoteDeviceDataResponse response)
        {
        }
    }
}
