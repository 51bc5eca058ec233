/*
 * Shows the app's popups: alerts, confirmations, password and barcode prompts, item, bundle and
 * linked-item dialogs, device and IP pickers, the EULA, and toasts. Results come back through
 * callbacks; every method returns void except getRecalculatePrompt.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Shared
{
    public interface ISmartAlertDialog
    {
        /// <summary>
        /// innerAction is handed an Action by the implementation rather than being called with no
        /// arguments; messageParam, onDismiss and innerAction can all be omitted.
        /// </summary>
        void Alert(SmartException exception, string messageParam = null, Action onDismiss = null, Action<Action> innerAction = null);
        void Confirm(SmartException exception, string messageParam = null, Action<bool> completionHandler = null);
        void resetOrderPopup(SmartException exception, string messageParam = null, Action<bool> completionHandler = null);
        /// <summary>
        /// Unlike Confirm, this completion handler is required, and it receives the entered string
        /// along with the bool.
        /// </summary>
        void PromptPassword(SmartException exception, Action<bool, string> completionHandler);
        void ShowBarcodeForOrderRecovery(string barcodeData, SmartException e);
        void showChangePasswordDialog(Action<ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss);
        void ShowItemInfoDialog(ScannedItem scannedItem);
        void ShowRecommendedItemsPopup(List<GuessedItem> guessedItems);
        void ShowPriceOverridePopup(ScannedItem item, Action<ScannedItem, double> approveAction, Action<bool> onDismiss = null);
        void ShowItemErrors(List<ItemErrorDto> itemErrors, Action onDismiss);
        void ShowLinkedItemPopup(Action<int> onConfirm, Action onCancel = null, Action onDismiss = null);
        /// <summary>
        /// dismissInvoker, like Alert's innerAction, receives an Action; onConfirm receives an int.
        /// </summary>
        void ShowBluetoothDevicesPopup(Action<int> onConfirm, Action onDismiss = null, Action<Action> dismissInvoker = null, Action scanDevices = null);
        void ShowChooseIpPopup(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss);
        void ShowEula(bool needsToApprove, Action onToggleChanged, Action<bool> onDismiss);
        void ShowByob(int autoRemoveInSec, Action<bool> completionHandler);
        void showMarkdownItemPopup(Action<bool, double> completionHandler);
        void showManagerApprovalPopup(long userId, Action onDismiss); 
        void showFeedbackSentToast(Action callback);
        /// <summary>
        /// Takes the CancellationTokenSource itself, so the popup can cancel it as well as watch
        /// it.
        /// </summary>
        void showScanApprovalCodePopup(int autoRemoveInSec, CancellationTokenSource cancellationToken, Action callback);
        void showBundledItemDetailsPopup(BundledScannedItem scannedItem, Action onDismiss);
        IRecalculatePrompt getRecalculatePrompt(bool isResendingOrder);
    }
}
