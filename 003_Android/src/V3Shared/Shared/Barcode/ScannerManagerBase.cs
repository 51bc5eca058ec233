/*
 * Wraps a device scanner so callers get one event for both scanned and keyed barcodes, and can
 * start, stop, pause and resume reading. init hooks the scanner's scan event to DidScanBarcode,
 * which raises OnScanned under a lock on this instance, as InvokeOnKeydBarcodeEvent also does.
 * ShouldRead sets ableToRead, which can block reading from outside. resumeWhenAvailable remembers
 * that reading was wanted while blocked, so it can resume once reading is allowed again.
 * Subclasses supply the view, animation and permission hooks that Initialize calls before Start.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared
{
    public abstract class ScannerManagerBase : IScannerManager
    {
        public bool isReading { get; private set; }
        protected com.mivalin.devices.api.IScanner scanner;

        public event EventHandler<BarcodeEntryParameters> OnScanned;

        private bool ableToRead; // if true, is able to resume other wise won't resume even if we try
        /// <summary>
        /// Set by Start, Resume and ShouldRead(false) when reading is wanted. Cleared by Stop and
        /// Pause, and checked by ShouldRead's delayed resume.
        /// </summary>
        private bool resumeWhenAvailable;

        /// <summary>
        /// Tracks handlers added through AttachOnScannedEvent so DetachOnScannedEvent can
        /// unsubscribe each of them.
        /// </summary>
        private List<EventHandler<BarcodeEntryParameters>> onScannedList;

        public ScannerManagerBase(com.mivalin.devices.api.IScanner scanner)
        {
            init(scanner);
        }

        public void setScanner(com.mivalin.devices.api.IScanner scanner)
        {
            init(scanner);
        }

        private void init(com.mivalin.devices.api.IScanner scanner)
        {
            this.scanner = scanner;
            scanner.addOnScannedEvent(DidScanBarcode);
            ableToRead = true;
        }

        protected abstract void showScanAnimation();
        protected abstract void hideScanAnimation();
        protected abstract void associateScannerView();
        protected abstract void AskCameraPermissionIfNeeded();

        public abstract void AddManualBarcodeButton(DepartmentItemAction departmentItemActions = null, Action<bool> onDismissCompletion = null);

        public abstract void SetOnlineModeToScannerView();
        public abstract void SetOfflineModeToScannerView();
        public abstract void AddAdminIndicator();

        /// <summary>
        /// The view is associated and permission requested before barcode types are set and
        /// scanning starts.
        /// </summary>
        protected void Initialize(List<com.mivalin.devices.api.BarcodeType> barcodeTypes, bool shouldRemoveCheckDigit)
        {
            associateScannerView();

            AskCameraPermissionIfNeeded();

            scanner.SetTypes(barcodeTypes, shouldRemoveCheckDigit);
            Start();
        }

        public virtual void Remove()
        {
            DetachOnScannedEvent();
            Stop();
        }

        public void AttachOnScannedEvent(EventHandler<BarcodeEntryParameters> action)
        {
            if (onScannedList == null)
            {
                onScannedList = new List<EventHandler<BarcodeEntryParameters>>();
            }
            onScannedList.Add(action);
            OnScanned += action;
        }

        /// <summary>
        /// Returns without changes when no handler was attached this way. Otherwise it unsubscribes
        /// the tracked handlers, then nulls the event so any others are dropped too.
        /// </summary>
        private void DetachOnScannedEvent()
        {
            if (onScannedList == null || OnScanned == null)
            {
                return;
            }
            foreach (EventHandler<BarcodeEntryParameters> eh in onScannedList)
            {
                OnScanned -= eh;
            }
            onScannedList.Clear();
            onScannedList = null;
            OnScanned = null;
        }

        private void DidScanBarcode(object sender, com.mivalin.devices.api.ScanEvent scanEvent)
        {
            invokeOnScannedEvent(scanEvent, BarcodeEntryAction.SCANNED);
        }

        public void InvokeOnKeydBarcodeEvent(com.mivalin.devices.api.SmartBarcode smartBarcode)
        {
            // A keyed entry is wrapped in a ScanEvent and reported as KEYED rather than SCANNED.
            var scanEvent = new com.mivalin.devices.api.ScanEvent(smartBarcode, null);
            invokeOnScannedEvent(scanEvent, BarcodeEntryAction.KEYED);
        }

       protected void invokeOnScannedEvent(com.mivalin.devices.api.ScanEvent scanEvent, BarcodeEntryAction action)
        {
            lock (this)
            {
                // The event is copied under the same lock that Start, Stop, Resume and Pause take,
                // so delivery is serialised with them.
                var eventHandler = OnScanned;
                if (eventHandler == null)
                {
                    return;
                }
                eventHandler(this, new BarcodeEntryParameters(scanEvent.smartBarcode, action));
            }
        }

        public virtual void Start()
        {
            isReading = true;
            lock (this)
            {
                scanner.Start();
                // When reading is blocked, the scanner starts but is paused at once. Pause clears
                // resumeWhenAvailable, so it is set again to let ShouldRead(true) resume later.
                if (!ableToRead)
                {
                    Pause();
                    resumeWhenAvailable = true;
                }
            }

        }

        public virtual void Stop()
        {
            isReading = false;
            lock (this)
            {
                hideScanAnimation();
                scanner.Stop();
                resumeWhenAvailable = false;
            }
        }

        public virtual void Resume(bool delayed = false)
        {
            isReading = true;
            resumeWhenAvailable = true;
            // While blocked, only the intent is recorded, and ShouldRead(true) resumes later.
            if (!ableToRead)
            {
                return;
            }

            lock (this)
            {
                // Waits 1500 ms only when the scanner asks for it and the caller passed delayed.
                // The continuation rechecks both flags because Pause, Stop or ShouldRead(false)
                // may run in between. It runs on the current synchronization context when one
                // exists.
                if (scanner.shouldDelay() & delayed)
                {
                    Task.Delay(1500).ContinueWith(t =>
                    {
                        lock (this)
                        {
                            if (ableToRead && isReading)
                            {
                                scanner.Resume();
                                showScanAnimation();
                            }
                        }
                    }, System.Threading.SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default);
                    return;
                }
                scanner.Resume();
                showScanAnimation();
            }
        }

        public virtual void Pause()
        {
            isReading = false;
            resumeWhenAvailable = false;
            lock (this)
            {
                hideScanAnimation();
                scanner.Pause();
            }
        }

        public void ShouldRead(bool shouldRead)
        {
            if (scanner == null)
            {
                return;
            }

            ableToRead = shouldRead;
            // Restores resumeWhenAvailable after Pause clears it, so a later ShouldRead(true)
            // resumes.
            if (!shouldRead && isReading)
            {
                Pause();
                resumeWhenAvailable = true;
                return;
            }
            if (resumeWhenAvailable)
            {
                // Resumes after 250 ms unless Pause or Stop cleared the flag meanwhile. Resume
                // still returns early if ableToRead is false by then.
                Task.Delay(250).ContinueWith(t =>
                {
                    if (t.IsCanceled || !resumeWhenAvailable)
                    {
                        return;
                    }
                    Resume();
                });
            }
        }
    }
}
