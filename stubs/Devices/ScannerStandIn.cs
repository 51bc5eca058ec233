// Stands in for the phone's barcode scanner, the vendor device library behind com.mivalin.devices.api.IScanner:
// one scanner with a camera mode (a preview view in the screen, warms up before reading) and a laser mode
// (hand-held, no view, trigger or hands-free). It reads what the host program presents through HostDevices.Scan.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.devices.standin
{
    public class ScannerStandIn : IScanner
    {
        public static readonly ScannerStandIn Instance = new ScannerStandIn();

        private static readonly BarcodeType[] AnyData = { BarcodeType.Code128, BarcodeType.QR, BarcodeType.DataMatrix, BarcodeType.DataBarExpanded, BarcodeType.Pdf417 };

        private readonly object gate = new object();
        private EventHandler onInitialize;
        private EventHandler<ScanEvent> onScanned;
        private HashSet<BarcodeType> supportedTypes = new HashSet<BarcodeType>();
        private HashSet<BarcodeType> readTypes = new HashSet<BarcodeType>();
        private bool removeCheckDigit;
        private bool initialized;
        private bool started;
        private bool paused;
        private RelativeLayout cameraView;

        public ScannerType Mode { get; set; } = ScannerType.Camera;

        public HandHeldScannerMode HandHeldMode { get; set; } = HandHeldScannerMode.Trigger;

        public void Init(List<List<BarcodeType>> supportedBarcodeTypes = null)
        {
            EventHandler handlers;
            lock (gate)
            {
                supportedTypes = supportedBarcodeTypes == null
                    ? new HashSet<BarcodeType>((BarcodeType[])Enum.GetValues(typeof(BarcodeType)))
                    : new HashSet<BarcodeType>(supportedBarcodeTypes.Where(types => types != null).SelectMany(types => types));
                readTypes = new HashSet<BarcodeType>(supportedTypes);
                initialized = true;
                handlers = onInitialize;
            }
            handlers?.Invoke(this, EventArgs.Empty);
        }

        public void deinit()
        {
            lock (gate)
            {
                initialized = false;
                started = false;
            }
        }

        public void SetTypes(List<BarcodeType> types, bool shouldRemoveCheckDigit)
        {
            lock (gate)
            {
                readTypes = types == null ? new HashSet<BarcodeType>(supportedTypes) : new HashSet<BarcodeType>(types.Where(supportedTypes.Contains));
                removeCheckDigit = shouldRemoveCheckDigit;
            }
        }

        public void Start()
        {
            lock (gate)
            {
                started = initialized;
                paused = false;
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                started = false;
            }
        }

        public void Resume()
        {
            lock (gate)
            {
                paused = false;
            }
        }

        public void Pause()
        {
            lock (gate)
            {
                paused = true;
            }
        }

        // The camera needs a moment before it reads; the laser reads at once.
        public bool shouldDelay()
        {
            return Mode == ScannerType.Camera;
        }

        // The camera shows its preview in the screen (its two own layers: preview and viewfinder); the laser has no view.
        public void GetScannerView(Action<object> completion)
        {
            if (Mode != ScannerType.Camera)
            {
                completion(null);
                return;
            }
            if (cameraView == null)
            {
                var context = Android.App.Application.Context;
                // The preview is an empty layout of two blank Views built on the application
                // context; no camera is opened and nothing is drawn into it, unlike a real camera
                // scanner's preview.
                cameraView = new RelativeLayout(context);
                cameraView.AddView(new View(context));
                cameraView.AddView(new View(context));
            }
            completion(cameraView);
        }

        public void addOnInitializeEvent(EventHandler action)
        {
            lock (gate)
            {
                onInitialize += action;
            }
        }

        public void removeOnInitializeEvent(EventHandler action)
        {
            lock (gate)
            {
                onInitialize -= action;
            }
        }

        public void addOnScannedEvent(EventHandler<ScanEvent> action)
        {
            lock (gate)
            {
                onScanned += action;
            }
        }

        public void removeOnScannedEvent(EventHandler<ScanEvent> action)
        {
            lock (gate)
            {
                onScanned -= action;
            }
        }

        public void InvokeOnScannedEvent(ScanEvent scanEvent)
        {
            EventHandler<ScanEvent> scanned;
            lock (gate)
            {
                scanned = onScanned;
            }
            scanned?.Invoke(this, scanEvent);
        }

        // A barcode in front of the scanner: read and delivered only while the scanner is initialized, started and
        // not paused, and only in a symbology it is set to read.
        internal bool Read(string data, BarcodeType? symbology)
        {
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }
            BarcodeType type;
            bool removeDigit;
            lock (gate)
            {
                if (!initialized || !started || paused)
                {
                    return false;
                }
                type = symbology ?? Symbologies(data).Where(readTypes.Contains).DefaultIfEmpty(Symbologies(data).First()).First();
                if (!readTypes.Contains(type))
                {
                    return false;
                }
                removeDigit = removeCheckDigit;
            }
            // The last digit is never checked here: the data is delivered as presented, and with
            // removal set its last character is simply dropped, whereas an EAN or UPC decoder
            // rejects a symbol whose check digit does not match.
            if (removeDigit && HasCheckDigit(type) && data.Length > 1)
            {
                data = data.Substring(0, data.Length - 1);
            }
            InvokeOnScannedEvent(new ScanEvent(new SmartBarcode(data, type), null));
            return true;
        }

        // The symbologies that can carry the data, the most specific first.
        private static IEnumerable<BarcodeType> Symbologies(string data)
        {
            if (data.All(c => c >= '0' && c <= '9'))
            {
                switch (data.Length)
                {
                    case 13: yield return BarcodeType.EAN13; break;
                    case 12: yield return BarcodeType.UPCA; break;
                    case 8: yield return BarcodeType.EAN8; yield return BarcodeType.UPCE; break;
                    case 6:
                    case 7: yield return BarcodeType.UPCE; break;
                    case 14: yield return BarcodeType.DataBar14; yield return BarcodeType.DataBarLimited; break;
                }
                if (data.Length % 2 == 0)
                {
                    yield return BarcodeType.ITF;
                }
            }
            foreach (var type in AnyData)
            {
                yield return type;
            }
        }

        private static bool HasCheckDigit(BarcodeType type)
        {
            return type == BarcodeType.EAN13 || type == BarcodeType.EAN8 || type == BarcodeType.UPCA || type == BarcodeType.UPCE;
        }
    }
}
