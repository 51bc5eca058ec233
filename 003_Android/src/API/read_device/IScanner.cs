/*
 * Barcode scanner contract. Init takes optional groups of supported types, and SetTypes sets the
 * active types and check-digit removal. Start, Stop, Pause and Resume drive scanning, and
 * GetScannerView hands the view to a completion callback. Handlers are added and removed for
 * initialization and scan events, and InvokeOnScannedEvent lets a caller raise a ScanEvent.
 */
using System;
using System.Collections.Generic;

namespace com.mivalin.devices.api
{
    public interface IScanner
    {
        void Init(List<List<BarcodeType>> supportedBarcodeTypes = null);

        void deinit();

        void SetTypes(List<BarcodeType> types, bool shouldRemoveCheckDigit);

        void Start();
		void Stop();
		void Resume();
        void Pause();
        bool shouldDelay();
		void GetScannerView(Action<Object> completion);

		void addOnInitializeEvent(EventHandler action);

		void removeOnInitializeEvent(EventHandler action);

		void addOnScannedEvent(EventHandler< ScanEvent> action);

		void removeOnScannedEvent(EventHandler<ScanEvent> action);

		void InvokeOnScannedEvent(ScanEvent scanEvent);
    }
}
