/*
 * Observable state of the scale chooser popup. Each property starts with a value (empty strings,
 * false flags, an empty device collection), so bindings never read null before the chooser fills
 * it.
 */
using System.Collections.ObjectModel;

using com.mivalin.devices.scale.api;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
    // State of the Bluetooth scale chooser popup, filled by BluetoothScaleChooser and shown by BluetoothDevicesPopupView.
    public class BluetoothScaleChooserModelInspector : IBluetoothDeviceChooserModelInspector
    {
        public ObservableProperty<string> Title { get; set; } = new ObservableProperty<string>("");
        public ObservableProperty<string> Subtitle { get; set; } = new ObservableProperty<string>("");
        public ObservableProperty<bool> IsBluetoothDisabled { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> IsScanning { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> ItemSelectionEnabed { get; set; } = new ObservableProperty<bool>(false);
        public ObservableProperty<bool> ScanButtonVisible { get; set; } = new ObservableProperty<bool>(false);
        /// <summary>
        /// The property holds an ObservableCollection. Listeners see the list change either when
        /// the whole collection is replaced through the property or when devices are added or
        /// removed in place.
        /// </summary>
        public ObservableProperty<ObservableCollection<SmartBluetoothDevice>> Devices { get; set; } = new ObservableProperty<ObservableCollection<SmartBluetoothDevice>>(new ObservableCollection<SmartBluetoothDevice>());
    }
}
