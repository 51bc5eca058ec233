// Stands in for the physical side of the phone's devices: the barcode held in front of the scanner and the
// load on the scale, and the battery's state. The host program's `scan BARCODE`, `weigh GRAMS` and `battery LEVEL` commands call in here;
// the device stand-ins (ScannerStandIn, BluetoothManagerStandIn, WifiDeviceManagerStandIn) take it from here.
using System;
using System.Threading;
using Android.OS;
using com.mivalin.devices.api;

namespace com.mivalin.devices.standin
{
    public static class HostDevices
    {
        private static int grams;

        // Raised with the new load whenever it changes (the Bluetooth scale notifies its subscriber).
        internal static event Action<int> WeightChanged;

        // The load on the scale, in grams, as last given by Weigh (0 before).
        public static int Grams => Volatile.Read(ref grams);

        // A barcode is presented to the scanner. symbology: a BarcodeType name (e.g. "QR", "EAN13"); when left out,
        // the barcode is printed in the first symbology that can carry the data and that the scanner is reading.
        // Returns false when the scanner does not read it (not initialized, stopped, paused, or that symbology off).
        public static bool Scan(string barcode, string symbology = null)
        {
            BarcodeType? type = null;
            if (!string.IsNullOrEmpty(symbology))
            {
                if (!Enum.TryParse(symbology, true, out BarcodeType parsed))
                {
                    throw new ArgumentException("unknown symbology " + symbology + "; one of: " + string.Join(", ", Enum.GetNames(typeof(BarcodeType))));
                }
                type = parsed;
            }
            return ScannerStandIn.Instance.Read(barcode, type);
        }

        // A load of the given grams is put on the scale (0 = empty).
        public static void Weigh(int newGrams)
        {
            Volatile.Write(ref grams, newGrams);
            WeightChanged?.Invoke(newGrams);
        }

        // The battery reports its state: Android delivers it as the sticky ACTION_BATTERY_CHANGED broadcast (level of a
        // scale of 100, status, plugged), to the receivers registered now and to those that register later.
        public static void Battery(int level, bool charging)
        {
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionBatteryChanged)
                .PutExtra("level", level).PutExtra("scale", 100)
                .PutExtra("status", (int)(charging ? BatteryStatus.Charging : BatteryStatus.Discharging))
                .PutExtra("plugged", charging ? (int)BatteryPlugged.Ac : 0);
            Android.Content.BroadcastReceiver.SendSticky(Android.App.Application.Context, intent);
        }

        // What a device reports that a phone would show on its own (e.g. a reboot it was asked for).
        internal static void Show(string message)
        {
            Console.WriteLine("[device] " + message);
        }

        // Device callbacks arrive later and on the phone's main (UI) thread, through its looper, as the device
        // library's would.
        internal static void Later(int milliseconds, Action callback)
        {
            new Handler(Looper.MainLooper).PostDelayed(callback, Math.Max(0, milliseconds));
        }
    }
}
