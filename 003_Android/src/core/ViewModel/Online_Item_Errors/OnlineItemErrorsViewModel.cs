/*
 * Drives a screen where the user resolves three kinds of item errors held in the online item
 * errors inspector's container. handleItem picks a path by the error's runtime type. Linked items
 * open a selection popup and markdown items open a weight popup, and both then add the item to the
 * current order through an add-scanned-item action handler. Online items navigate to gift card
 * validation. After an add, the error is flagged handled only on Success and removed, the
 * inspector is refreshed, and an empty container triggers the return to the main screen.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model;

namespace Shared
{
    public class OnlineItemErrorsViewModel : MenuViewModel
    {
		/// <summary>
		/// Resolved in OnViewCreate and null before that, which navigateForward checks.
		/// </summary>
		public IOnlineItemErrorsMobelInspector onlineModelInspector { get; private set; }

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			onlineModelInspector = SmartResolver.GetInstance<IOnlineItemErrorsMobelInspector>();
		}

		public void handleItem(object sender, ItemErrorDto itemError)
		{
			switch (itemError)
			{
				case LinkedItemErrorDto linkedItemError:
					handleLinkedItem(linkedItemError);
					break;
				case OnlineItemErrorDto onlineItemError:
					handleOnlineItem(onlineItemError);
					break;
				case MarkdownItemErrorDto markdownItemError:
					handleMarkdownItem(markdownItemError);
					break;
			}
		}

		public void removeItem(object sender, ItemErrorDto itemError)
		{
			// Unmatched error types remove nothing, but the refresh and the empty check below
			// still run.
			switch (itemError)
			{
				case LinkedItemErrorDto linkedItemError:
					onlineModelInspector.container.linkedItemErrorDtos.Remove(linkedItemError);
					break;
				case OnlineItemErrorDto onlineItemError:
					onlineModelInspector.container.onlineItemErrorDtos.Remove(onlineItemError);
					break;
				case MarkdownItemErrorDto markdownItemError:
					onlineModelInspector.container.markdownItemErrorDtos.Remove(markdownItemError);
					break;
			}

			onlineModelInspector.refresh();

			// Removing the last error of any kind tries to leave the screen, subject to the
			// DoneWithItems check in navigateForward.
			if (onlineModelInspector.container.count() == 0)
			{
				doneButtonClicked();
			}
		}

		private void handleLinkedItem(LinkedItemErrorDto linkedItemError)
		{
			var modelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
			modelInspector.Title = LanguageUtils.LocalizedString("Title_" + 118);
			modelInspector.Subtitle = LanguageUtils.LocalizedString("Description_" + 118);
			modelInspector.Items = linkedItemError.linkedItems;
			SmartPopup.Instance.ShowLinkedItemPopup(
				index =>
				{
					// Rejects an index outside the list. For example, index 3 with three linked
					// items returns without adding anything.
					if (index < 0 || index >= linkedItemError.linkedItems.Count) return;

					// The chosen linked item's barcode is added as Code128 and marked as selected
					// rather than scanned.
					var barcode = new SmartBarcode(linkedItemError.linkedItems[index].barcode,
						BarcodeType.Code128);
					BarcodeEntryMethod entryMethod =
						new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);

					executeAddItemActionHandler(barcode, entryMethod, null, (ActionHandlerOutcome outcome) =>
					{
						linkedItemError.handled = outcome == ActionHandlerOutcome.Success;
						removeItem(null, linkedItemError);
					});
				},
				null,
				() =>
				{
					// The popup's last callback clears the inspector that was filled before the
					// popup opened.
					modelInspector.clear();
				});
		}

		private void handleOnlineItem(OnlineItemErrorDto onlineItemError)
		{
			var giftCardModelInspector = SmartResolver.GetInstance<IGiftCardValidationModelInspector>();
			giftCardModelInspector.barcode = onlineItemError.barcode;
			giftCardModelInspector.offlineItem = true;
			SmartNavigator.Instance.Navigate<GiftCardValidationViewModel>(null);
		}

		private void handleMarkdownItem(MarkdownItemErrorDto markdownItemError)
		{
			SmartPopup.Instance.showMarkdownItemPopup((bool didConfirm, double weight) =>
			{
				// A cancelled popup, or a weight of zero or less, leaves the error in its list.
				if (!didConfirm || weight <= 0)
				{
					return;
				}

				var entryMethod =
					new BarcodeEntryMethod(BarcodeEntryAction.SCANNED, BarcodeEntryReason.ORDER);
				executeAddItemActionHandler(markdownItemError.barcode, entryMethod, weight, (ActionHandlerOutcome outcome) =>
				{
					markdownItemError.handled = outcome == ActionHandlerOutcome.Success;
					removeItem(null, markdownItemError);
				});
			});
		}

		public void doneButtonClicked()
		{
			navigateForward();
		}

		private void navigateForward()
		{
			// Without a resolved inspector, or before it reports DoneWithItems, the done button
			// does nothing.
			if (this.onlineModelInspector == null || !this.onlineModelInspector.DoneWithItems)
			{
				return;
			}
			SmartNavigator.Instance.Navigate<MainViewModel>(null);
		}

		private void executeAddItemActionHandler(SmartBarcode barcode, BarcodeEntryMethod entryMethod, double? weight, Action<ActionHandlerOutcome> callback)
		{
			var action = SmartResolver.GetInstance<IAddScannedItemActionHandler>();
			// Adds quantity 1. The weight is null for linked items and is the entered weight for
			// markdown items.
			action.Initialize(GetSmartOrder().id, barcode, entryMethod, 1, weight, (ActionHandlerOutcome outcome) => { callback?.Invoke(outcome); });
			ExecuteActionHandlerAsync(action, true, (ActionHandlerOutcome outcome) => { callback?.Invoke(outcome); });
		}

		public override List<MenuComponent> getMenuComponents()
		{
			return backFromOfflineComponents;
		}
	}
}
