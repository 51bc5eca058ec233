/*
 * Implements ISmartAlertDialog by creating a new view object for each request and passing the
 * arguments on, so no dialog state is shared between calls. Most methods show their dialog
 * straight away, but getRecalculatePrompt returns the prompt object to the caller instead.
 * Reset-order prompts go through whatever IResetOrderView the resolver supplies and fall back to a
 * plain confirm.
 */
using Android.App;
using System;
using System.Collections.Generic;
using Shared;

namespace com.mivalin.android.core
{
	public class SmartAlertDialog : ISmartAlertDialog
	{
		public void Alert(Shared.SmartException exception, string messageParam = null, Action onDismiss = null, Action<Action> innerAction = null)
		{
			var alertDialog = new AlertView();
			alertDialog.Show(exception, messageParam, onDismiss, innerAction);
		}

		public void Confirm(Shared.SmartException exception, string messageParam = null, Action<bool> completionHandler = null)
		{
			var alertDialog = new ConfirmView();
			// The exception must not be null, since its message is read to decide whether Cancel
			// is hidden.
			alertDialog.Show(exception, messageParam, completionHandler, ShouldHideCancelOnConfirm(exception.message));
		}

		public void resetOrderPopup(Shared.SmartException exception, string messageParam = null, Action<bool> completionHandler = null)
		{
			// The resolved implementation, for example ResetOrderConfirmView or
			// ResetOrderViewReversedButtons, decides the button layout; with none registered, the
			// standard ConfirmView is used.
			var alertDialog = Shared.SmartResolver.GetInstance<IResetOrderView>();
			if (alertDialog == null) {
				// Returning after the fallback keeps the completion handler from being bound to
				// two dialogs.
				Confirm(exception, messageParam,completionHandler);
				return;
			}
			alertDialog.Show(exception, messageParam, completionHandler, ShouldHideCancelOnConfirm(exception.message));
		}

		/// <summary>
		/// Always false here, so Cancel stays visible; a subclass can override this to hide Cancel
		/// based on the message text.
		/// </summary>
		protected virtual bool ShouldHideCancelOnConfirm(string text) {
			return false;
		}

		public void PromptPassword(Shared.SmartException exception, Action<bool, string> completionHandler)
		{
			var alertDialog = new PasswordPromptView();
			alertDialog.Show(exception, completionHandler);
		}

		public void ShowBarcodeForOrderRecovery(string barcodeData, Shared.SmartException e)
		{
			var alertDialog = new OrderRecoveryView();
			alertDialog.Show(barcodeData, e);
		}

		public void showChangePasswordDialog(Action<Shared.ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss)
		{
			var alertDialog = new ChangePasswordView();
			alertDialog.Show(saveAction, onDismiss);
		}

		public void ShowItemInfoDialog(Shared.ScannedItem scannedItem)
		{
			var alertDialog = new ItemInfoView();
			alertDialog.Show(scannedItem);
		}

		/// <summary>
		/// The popup content is prepared here and then shown on the UI thread by
		/// RecommendedItemsView.
		/// </summary>
		public void ShowRecommendedItemsPopup(List<Shared.GuessedItem> guessedItems)
		{
			var alertDialog = new RecommendedItemsView();
			alertDialog.Show(guessedItems);
		}

		public void ShowItemErrors(List<Shared.ItemErrorDto> itemErrors, Action onDismiss)
		{
			var alertDialog = new ItemErrorsView();
			alertDialog.Show(itemErrors, onDismiss);
		}

		public void ShowLinkedItemPopup(Action<int> onConfirm, Action onCancel = null, Action onDismiss = null)
		{
			var alertDialog = new LinkedItemPopupView();
			alertDialog.Show(onConfirm, onCancel, onDismiss);
		}

		public void ShowBluetoothDevicesPopup(Action<int> onConfirm, Action onDismiss, Action<Action> dismissInvoker = null, Action scanDevices = null)
		{
			var popupView = new BluetoothDevicesPopupView();
			popupView.Show(onConfirm, onDismiss, dismissInvoker);
		}

		public void ShowPriceOverridePopup(Shared.ScannedItem item, Action<Shared.ScannedItem, double> approveAction, Action<bool> onDismiss = null)
		{
			var popupView = new PriceOverrideView();
			popupView.Show(item, approveAction, onDismiss);
		}

		public void ShowChooseIpPopup(Shared.ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss)
		{
			var alertDialog = new ChooseIpView();
			alertDialog.Show(prefs, approveCallback, onDismiss);
		}

		public void ShowEula(bool needsToApprive, Action onToggleChanged, Action<bool> onDismiss)
		{
			var alertDialog = new EulaAlertView();
			alertDialog.show(needsToApprive, onToggleChanged, onDismiss);
		}

		public void ShowByob(int autoRemoveInSec, Action<bool> completionHandler)
		{
			var alertDialog = new ByobBottomDialogView();
			alertDialog.show(autoRemoveInSec, completionHandler);
		}

		public void showMarkdownItemPopup(Action<bool, double> completionHandler)
		{
			var alertDialog = new MarkdownItemPopupView();
			alertDialog.Show(completionHandler);
		}

		public void showManagerApprovalPopup(long userId, Action onDismiss)
		{
			var alertDialog = new ManagerApprovalPopupView();
			alertDialog.Show(userId, onDismiss);
		}

		/// <summary>
		/// Returned rather than shown, so the caller decides when the prompt appears.
		/// </summary>
		public Shared.IRecalculatePrompt getRecalculatePrompt(bool isResendingOrder)
		{
			return new RecalculatePromptView(isResendingOrder);
		}

		public void showFeedbackSentToast(Action callback)
		{
			var alertDialog = new FeedbackSentToastView();
			alertDialog.Show(callback);
		}

		/// <summary>
		/// The token source is passed on as-is, and the popup cancels it when it closes.
		/// </summary>
		public void showScanApprovalCodePopup(int autoRemoveInSec, System.Threading.CancellationTokenSource cancellationToken, Action callback)
		{
			var alertDialog = new ScanApprovalCodePopupView();
			alertDialog.Show(autoRemoveInSec, cancellationToken, callback);
		}

		/// <summary>
		/// The popup closes itself at once and calls onDismiss when the bundle has no items.
		/// </summary>
		public void showBundledItemDetailsPopup(Shared.BundledScannedItem scannedItem, Action onDismiss)
		{
			var alertDialog = new BundledItemDetailesPopup();
			alertDialog.Show(scannedItem, onDismiss);
		}
	}
}
