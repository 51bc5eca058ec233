/*
 * Shows dialogs through the ISmartAlertDialog given by Initialize, which must run before any popup
 * method. Most popups pause the scanner with ShouldRead(false) when shown and resume it from the
 * dismissal delegate they pass to the dialog, which also runs the caller's callback. A few calls
 * skip this and leave the scanner state as it is: the order-recovery barcode, item info,
 * recommended items, the recalculate prompt and the scan approval code popup.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Contracts.Model;

namespace Shared {
    public class SmartPopup {
        private static SmartPopup instance;
        private ISmartAlertDialog smartAlertDialog;
        private IScannerManager scannerManager;

        /// <summary>
        /// Looked up once here, and again lazily in getScannerManager if this lookup gave null.
        /// </summary>
        private SmartPopup() {
            scannerManager = SmartResolver.GetInstance<IScannerManager>();
        }

        public static SmartPopup Instance {
            get {
                if (instance == null) {
                    instance = new SmartPopup();
                }

                return (instance);
            }
        }

        public void Initialize(ISmartAlertDialog smartAlertDialog) {
            this.smartAlertDialog = smartAlertDialog;
        }

        public void Alert(SmartException exception, string messageParam = null, Action callback = null, Action<Action> innerAction = null) {
            didShow();

            // didDismiss runs before the caller's callback, so a follow-up popup opened from that
            // callback switches reading off again afterwards.
            smartAlertDialog.Alert(exception, messageParam, delegate () {
                didDismiss();
                if(callback != null) {
                    callback();
                }
            }, innerAction);
        }

        public void Confirm(SmartException exception, string messageParam = null, Action<bool> callback = null) {
            didShow();

            Action<bool> completionHandler_ = delegate (bool confirm) {
                didDismiss();
                if(callback != null) {
                    callback(confirm);
                }
            };

            // Exceptions with code 40001 go to resetOrderPopup instead, with the same completion
            // handler, so scanner handling and the callback behave identically.
            if (exception.code == 40001) {
                smartAlertDialog.resetOrderPopup(exception, messageParam, completionHandler_);
                return;
            }
            smartAlertDialog.Confirm(exception, messageParam, completionHandler_);
        }


        public void PromptPassword(string title, SmartException exception, Action<bool, string> completionHandler) {
            didShow();
            // A non-empty title overwrites the message on the caller's own exception object, and
            // the change remains after the prompt closes.
            if (!string.IsNullOrEmpty(title)) {
                exception.message = title;
            }

            smartAlertDialog.PromptPassword(exception, (bool confirm, string text) => {
                didDismiss();
                if (completionHandler != null) {
                    completionHandler(confirm, text);
                }
            });
        }

        public void ShowBarcodeForOrderRecovery(string barcodeData, SmartException e) {
            smartAlertDialog.ShowBarcodeForOrderRecovery(barcodeData, e);
        }

        public void showChangePasswordDialog(Action<ChangePasswordRequest, Action<bool>> saveAction) {
			didShow();
			smartAlertDialog.showChangePasswordDialog(saveAction, () => { didDismiss(); });
		}

		public void ShowItemInfoDialog(ScannedItem scannedItem) {
			smartAlertDialog.ShowItemInfoDialog(scannedItem);
		}

        public void ShowRecommendedItemsPopup(List<GuessedItem> guessedItems) {
			smartAlertDialog.ShowRecommendedItemsPopup(guessedItems);
		}

		public void ShowPriceOverridePopup(ScannedItem item, Action<ScannedItem, double> approveAction) {
			didShow();
			// Approving only forwards the item and price; the scanner is re-enabled only when the
			// second delegate reports that the dialog closed.
			smartAlertDialog.ShowPriceOverridePopup(item, delegate (ScannedItem scannedItem, double price) {
				approveAction?.Invoke(scannedItem, price);
			}, 
				delegate (bool didConfirm) {
					didDismiss();
				}); 
		}

		/// <summary>
		/// onCancel goes to the dialog unwrapped, so the scanner is re-enabled only when the dialog
		/// calls the dismiss delegate.
		/// </summary>
		public void ShowLinkedItemPopup(Action<int> onConfirm, Action onCancel = null, Action onDismiss = null) {
			didShow();
			// Here the caller's onDismiss runs before didDismiss, the reverse of Alert, so a popup
			// opened from it is shown while reading gets switched back on.
			// ShowBluetoothDevicesPopup, ShowEula, ShowByob, ShowManagerApprovalPopup and
			// showFeedbackSentToast use the same order.
			smartAlertDialog.ShowLinkedItemPopup(onConfirm, onCancel, delegate () {
				if (onDismiss != null) {
					onDismiss();
				}

				didDismiss();
			});
		}

		public void ShowBluetoothDevicesPopup(Action<int> onConfirm, Action onDismiss = null,
            Action<Action> dismissInvoker = null, Action scanDevices = null) {
			Action onDismiss_ = delegate () {
				if (onDismiss != null) {
					onDismiss();
				}

				didDismiss();
			};

			didShow();
            smartAlertDialog.ShowBluetoothDevicesPopup(onConfirm, onDismiss_, dismissInvoker, scanDevices);
		}

        public void ShowChooseIp(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback) {
            didShow();
            smartAlertDialog.ShowChooseIpPopup(prefs, approveCallback, delegate () {
                didDismiss();
            });
        }

        public void ShowEula(bool needsToApprive, Action onToggleChanged, Action<bool> callback) {
            didShow();
            smartAlertDialog.ShowEula(needsToApprive, onToggleChanged, delegate(bool confirm){
                callback(confirm);
                didDismiss();
            });
        }

        public void ShowByob(int autoRemoveInSec, Action<bool> complection) {
            didShow();
            smartAlertDialog.ShowByob(autoRemoveInSec, delegate (bool confirm) {
                complection(confirm);
                didDismiss();
            });
        }
        public void showMarkdownItemPopup(Action<bool, double> completionAction) {
            didShow();
            smartAlertDialog.showMarkdownItemPopup(delegate (bool didConfirm, double weight) {
                didDismiss();
                completionAction?.Invoke(didConfirm, weight);
            });
        }
        public void ShowItemErrors(List<ItemErrorDto> itemErrors, Action onDismiss) {
            didShow();
            smartAlertDialog.ShowItemErrors(itemErrors, delegate () {
                didDismiss();
                onDismiss.Invoke();
            });
        }

        public void ShowManagerApprovalPopup(long userId, Action onDismiss = null) {
            didShow();
            smartAlertDialog.showManagerApprovalPopup(userId, delegate () {
                onDismiss?.Invoke();
                didDismiss();
            }); 
        }

        public IRecalculatePrompt getRecalculatePrompt(bool isRepostingOrder = false) {
            return smartAlertDialog.getRecalculatePrompt(isRepostingOrder);
        }

        public void showFeedbackSentToast(Action callback = null) {
            didShow();
            smartAlertDialog.showFeedbackSentToast(delegate () {
                callback?.Invoke();
                didDismiss();
            });
        }

        /// <summary>
        /// There is no didShow call, and the callback is not wrapped with didDismiss, so this popup
        /// leaves scanner reading unchanged. The token source goes to the dialog as given.
        /// </summary>
        public void showScanApprovalCodePopup(int autoRemoveInSec, System.Threading.CancellationTokenSource cancellationToken, Action callback) {
            smartAlertDialog.showScanApprovalCodePopup(autoRemoveInSec, cancellationToken, delegate () {
                callback?.Invoke();
            });
        }

        public void showBundleItemDetailsPopup(BundledScannedItem scannedItem) {
            didShow();
            smartAlertDialog.showBundledItemDetailsPopup(scannedItem, delegate() {
                didDismiss();
            });
        }

        /// <summary>
        /// ShouldRead is an on/off switch, not a count, so with two popups open, closing either one
        /// turns reading back on.
        /// </summary>
        void didShow() {
            getScannerManager().ShouldRead(false);
        }

        void didDismiss() {
            getScannerManager().ShouldRead(true);
        }

        private IScannerManager getScannerManager() {
            if (scannerManager == null) {
                    scannerManager = SmartResolver.GetInstance<IScannerManager>();
            }
            return scannerManager;
        }
    }
}
