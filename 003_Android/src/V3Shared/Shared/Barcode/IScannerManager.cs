/*
 * Contract for driving a scanner: pausing and resuming it, turning reading on or off, subscribing
 * to scanned barcodes, adding an admin indicator, removing it, and switching its view between
 * offline and online mode.
 */
using System;

namespace Shared
{
    public interface IScannerManager
    {
        void Pause();

        void Resume(bool fromUser = false);

        void ShouldRead(bool shouldRead);

        void AddAdminIndicator();

        void AttachOnScannedEvent(EventHandler<BarcodeEntryParameters> action);

        void Remove();

        void SetOfflineModeToScannerView();

        void SetOnlineModeToScannerView();
    }
}
