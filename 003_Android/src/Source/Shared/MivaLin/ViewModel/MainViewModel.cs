/*
 * Runs the main scanning screen. It copies the active order's totals, item list and bag count into
 * bindable properties. Each scanned barcode is sent, by its detected data pattern, to item, wave,
 * coupon, shopping-bag or manager-approval handling. Asynchronous action handlers do the work, and
 * their callbacks update the order, refresh the view and resume the scanner. An offline flag kept
 * on the transaction lifecycle manager decides whether a scan goes to an add or delete handler, or
 * is recorded locally and followed by an order sync. Checkout runs through edit-mode finishing,
 * sync-then-checkout when offline, or the shopping-bag banner before navigating forward.
 */
using System;
using System.Collections.Generic;
using Android.Content.Res;
using com.mivalin.devices.api;
using Shared.MivaLin.Popups;
using Shared.MivaLin.ViewModel.ActionHandler.Items;
using Shared.MivaLin.Tools;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Model;
using System.Linq.Expressions;

namespace Shared
{
	public class MainViewModel : MenuViewModel
	{
		/// <summary>
		/// Resolved once when the instance is built. The last scanned barcode and item id, the wave
		/// barcode, the wifi-popup flag, the offline flag and the order itself are all read and
		/// written through it.
		/// </summary>
		ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
		/// <summary>
		/// Keys shared by WriteViewModelAttributes and ReadViewModelAttributes; both methods must
		/// use the same key for a value to be restored.
		/// </summary>
		static readonly string WAS_OFFLINE_ATTR = "wasOffline";
		static readonly string LAST_BARCODE_DATA_ATTR = "lastBarcodeData";
		static readonly string LAST_BARCODE_TYPE_ATTR = "lastBarcodeType";

		/// <summary>
		/// Set to -1 when the view is created and to 0 when it starts.
		/// </summary>
		private int _clickedRowPosition;
		/// <summary>
		/// Set only by Init. It is true only when the argument parses as true and QR is among the
		/// configured barcode types.
		/// </summary>
		public bool DelayScanner;
		/// <summary>
		/// Becomes true after a wave barcode is scanned and false again on the next item scan.
		/// </summary>
		public bool didScanWaveBarcode { get; private set; }
		bool shouldShowItemsPopup = false;
		/// <summary>
		/// Read from weightWarningItems in OnViewCreate. Zero turns off the weight check in
		/// checkWeightLimitIfNeeded; any other value triggers it whenever the order's item count is
		/// a multiple of it.
		/// </summary>
		private int numOfScansForWeightRequest;

		/// <summary>
		/// The displayed list, rebuilt by updateView. HandleNewList compares the new list against
		/// this previous one before it is replaced.
		/// </summary>
		protected List<ScannedItem> _scannedItems = new List<ScannedItem>();

		/// <summary>
		/// Barcode of the add request in progress. executeAddItemActionHandler sets it, the
		/// linked-item and markdown follow-ups read it, and addItemCallback clears it. It is also
		/// persisted in the view model attributes.
		/// </summary>
		SmartBarcode lastBarcode;

		/// <summary>
		/// Called after popups and handler callbacks to restart scanning. It is used without a null
		/// check, so it must be assigned before any scan or popup callback can run.
		/// </summary>
		public IResumeScanner resumeDelegate;


		/// <summary>
		/// Stored on the transaction lifecycle manager rather than in this instance. Every online
		/// handler path clears it, and offline outcomes or failed syncs set it.
		/// </summary>
		public bool LastActionWasOffline
		{
			get
			{
				return GetTransactionLifecycleManager().LastActionWasOffline;
			}
			private set
			{
				GetTransactionLifecycleManager().LastActionWasOffline = value;
			}
		}


		public int clickedRowPosition
		{
			get
			{
				return _clickedRowPosition;
			}
			private set
			{
				_clickedRowPosition = value;
				RaisePropertyChanged(() => clickedRowPosition);
            }
		}



		public DepartmentItemAction departmentItemActions { get; private set; }

		private IBasketCalculation basketCalculation { get; set; }

		private string _countToShow = "";

		/// <summary>
		/// Assigning CountToShow recomputes the display text from the new count, so the badge stays
		/// in step with ItemsCount.
		/// </summary>
		public override int ItemsCount
		{
			get
			{
				return base.ItemsCount;
			}
			set
			{
				base.ItemsCount = value;
				CountToShow = "";
				this.RaisePropertyChanged("ItemsCount");
			}
		}

		public string CountToShow
		{
			get
			{
				return _countToShow;
			}
			// The assigned value is ignored and the text is derived from ItemsCount: 42 shows
			// "42", and 1000 or more shows "+999".
			set
			{
				if(ItemsCount < 1000)
				{
					_countToShow = ItemsCount.ToString();
				}
				else
				{
					_countToShow = "+999";
				}
				RaisePropertyChanged(() => CountToShow);
            }
		}
		private bool _hasBags;
		public bool HasBags
		{
			get
			{
				return _hasBags;
			}
			set
			{
				_hasBags = value;
				RaisePropertyChanged(() => HasBags);
            }
		}

		/// <summary>
		/// bool.TryParse leaves the result false for null or unparseable input and ignores letter
		/// case, so "True" with QR enabled sets DelayScanner to true.
		/// </summary>
		public void Init(string shouldDelayScanner = null)
		{
			bool.TryParse(shouldDelayScanner, out bool resultShouldDelayScanner);

			var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>().getItems();

			DelayScanner = resultShouldDelayScanner && barcodeTypes.Contains(BarcodeType.QR);
		}

		/// <summary>
		/// Resets the per-screen state in order: the row position, the admin department model, the
		/// wave barcode and last item id, then the department actions and the checkout flag. It
		/// then loads the current order into the view, shows at most one popup, and finally works
		/// out whether shopping bags are available.
		/// </summary>
		public override void OnViewCreate()
		{
			base.OnViewCreate();

			clickedRowPosition = -1;

			if (GetUserLifecycleManager().IsAdmin())
				SmartResolver.GetInstance<IDepartmentsModelInspector>().Initialize();

			transactionLifecycleManager.SetScannedWaveBarcode(null);
			transactionLifecycleManager.ClearLastScannedItemId();

			departmentItemActions = new DepartmentItemAction(AddDepartment, ExecuteActionHandlerAsync);
			basketCalculation = SmartResolver.GetInstance<IBasketCalculation>();

			if(basketCalculation != null)
				basketCalculation.ClickedOnCheckout = false;

			numOfScansForWeightRequest = GetAppConfiguration().userFlowConfiguration.weightWarningItems;

            updateView();

			// When the wifi popup is shown, this returns true and the deep-link popup is offered
			// from the wifi popup's dismissal callback instead, so the two are never shown
			// together here.
			if (!showWifiAvailablePopup())
			{
				showDeepLinkPopupIfNeeded();
			}

			// Enables bags up front from configuration. ExecuteFindShoppingBagsActionHandler may
			// later overwrite HasBags from the bag types actually found.
			if (transactionLifecycleManager.GetBUConfiguration().shoppingBagsConfiguration.enable)
			{
				HasBags = true;
			}
			ExecuteFindShoppingBagsActionHandler();
		}

		public override void OnViewStart()
		{
			base.OnViewStart();

			// Unlike OnViewCreate, which sets -1, starting the view selects the first row.
			clickedRowPosition = 0;
		}

		public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.WriteViewModelAttributes(viewModelAttributesMediator);

			viewModelAttributesMediator.PutBoolean(WAS_OFFLINE_ATTR, LastActionWasOffline);

			viewModelAttributesMediator.PutString(LAST_BARCODE_DATA_ATTR, lastBarcode?.Data);
			// Stores the enum as an int, with -1 meaning no barcode.
			viewModelAttributesMediator.PutInt(LAST_BARCODE_TYPE_ATTR, lastBarcode != null ? System.Convert.ToInt32(lastBarcode.BarcodeType) : -1);
		}

		/// <summary>
		/// Restores the offline flag and rebuilds lastBarcode only when its data is non-empty. A
		/// stored type of -1 or any other negative value falls back to the enum's zero value.
		/// </summary>
		public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.ReadViewModelAttributes(viewModelAttributesMediator);

			LastActionWasOffline = viewModelAttributesMediator.GetBoolean(WAS_OFFLINE_ATTR, false);

			string lastBarcodeData = viewModelAttributesMediator.GetString(LAST_BARCODE_DATA_ATTR, null);
			int lastBarcodeType = viewModelAttributesMediator.GetInt(LAST_BARCODE_TYPE_ATTR, -1);

			if (!String.IsNullOrEmpty(lastBarcodeData))
				lastBarcode = new SmartBarcode(lastBarcodeData, (BarcodeType)(lastBarcodeType >= 0 ? lastBarcodeType : 0));
		}

		/// <summary>
		/// Runs only for an active app user, and on the main thread. Totals are written to backing
		/// fields without individual change events, and then all properties are raised together.
		/// HandleNewList runs while ScannedItems still holds the previous list, which its change
		/// detection depends on.
		/// </summary>
		public void updateView()
		{
			if(CheckAppUserIsActive("MainViewModel")) {
				InvokeOnMainThread(() =>
				{
					var order = GetSmartOrder();

					_price = order.totalPrice;
					_totalGrossPrice = order.totalGrossPrice;
					_totalReductionPrice = order.totalDiscount;
					_orderId = order.id.ToString();
					ItemsCount = order.totalItems;
					_scannedItems = HandleNewList();
					_bagsCount = getBagsCount(order.scannedShoppingBags);
					this.RaiseAllPropertiesChanged();
				});
			}
		}

		/// <summary>
		/// Sums bag quantities rather than counting entries, so two entries with quantities 2 and 3
		/// give 5. A null or empty list gives 0.
		/// </summary>
		int getBagsCount(List<ScannedShoppingBag> bags)
		{
			int bagsCount = 0;

			if (bags == null || bags.Count == 0)
			{
				return bagsCount;
			}

			foreach (ScannedShoppingBag scannedItem in bags)
			{
				bagsCount += scannedItem.quantity;
			}

			return bagsCount;
		}

		/// <summary>
		/// Flattens bundles: a bundle with one child shows as that child, and a bundle with null or
		/// no children is dropped. The list is then reversed relative to the order's items, and
		/// each entry's pos is set to its new index. Finally it works out which item to mark as
		/// last scanned by comparing against the previous ScannedItems.
		/// </summary>
		List<ScannedItem> HandleNewList()
		{
			List<ScannedItem> scannedItemsList = new List<ScannedItem>();
			foreach (ScannedItem scannedItem in GetSmartOrder().items)
			{
				if (scannedItem is BundledScannedItem)
				{
					BundledScannedItem bundledScannedItem = scannedItem as BundledScannedItem;

					if (bundledScannedItem.scannedItems != null && bundledScannedItem.scannedItems.Count == 1)
					{
						scannedItemsList.Add(bundledScannedItem.scannedItems[0]);
					}
					else if (bundledScannedItem.scannedItems != null && bundledScannedItem.scannedItems.Count > 0)
					{
						scannedItemsList.Add(bundledScannedItem);
					}
				}
				else
				{
					scannedItemsList.Add(scannedItem);
				}
			}
			scannedItemsList.Reverse();
			bool didGetLastScannedId = false;
			for (int j = 0; j < scannedItemsList.Count; ++j)
			{
				ScannedItem scannedItem = scannedItemsList[j];
				scannedItem.pos = j;
				// If the list grew, for example from 3 to 4 entries, the entry at index 0 is
				// marked. If the list shrank, no id is set here.
				if (ScannedItems.Count < scannedItemsList.Count && !didGetLastScannedId)
				{
					transactionLifecycleManager.SetLastScannedItemId(scannedItemsList[j].id);
					didGetLastScannedId = true;
				}
				// With equal lengths, the first index whose quantity differs from the old list at
				// the same position is marked, for example a row going from quantity 1 to 2.
				if (ScannedItems.Count == scannedItemsList.Count && !didGetLastScannedId)
				{
					if (ScannedItems[j].quantity != scannedItem.quantity)
					{
						transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);
						didGetLastScannedId = true;
					}
				}
			}

			return scannedItemsList;
		}

		public List<ScannedItem> ScannedItems
		{
			get
			{
				return _scannedItems;
			}
			set
			{
				_scannedItems = value;
				RaisePropertyChanged(() => ScannedItems);
			}
		}
		private int _bagsCount = 0;
		/// <summary>
		/// Display text for the bag badge: 0 shows "+", 1 to 99 show the number, and 100 or more
		/// show "+99". The setter uses Int32.Parse, which throws on non-numeric text.
		/// </summary>
		public string BagsCount
		{
			get
			{
				if (_bagsCount == 0)
				{
					return "+";
				}
				else if (_bagsCount < 100)
				{
					return _bagsCount.ToString();
				}
				else if (_bagsCount >= 100)
				{
					return "+99";
				}
				return "0";
			}
			set
			{
				_bagsCount = Int32.Parse(value);
				RaisePropertyChanged(() => BagsCount);
            }
		}

		protected double _price = 0.0;
		/// <summary>
		/// Rounded to two decimals and converted with the current culture, without padding, so
		/// 3.14159 shows "3.14" and 5.0 shows "5". The setter parses with Double.Parse, which is
		/// also culture-dependent.
		/// </summary>
		public string Price
		{
			get
			{
				return "" + Math.Round(_price, 2);
			}
			set
			{
				_price = Double.Parse(value);
				RaisePropertyChanged(() => Price);
            }
		}

		protected double _totalGrossPrice = 0.0;
		public string TotalGrossPrice
		{
			get
			{
				return "" + Math.Round(_totalGrossPrice, 2);
			}
			set
			{
				_totalGrossPrice = Double.Parse(value);
				RaisePropertyChanged(() => TotalGrossPrice);
            }
		}

		protected double _totalReductionPrice = 0.0;
		public double TotalReductionPrice
		{
			get
			{
				return _totalReductionPrice;
			}
			set
			{
				_totalReductionPrice = value;
				RaisePropertyChanged(() => TotalReductionPrice);
            }
		}



		/// <summary>
		/// Kept on the transaction lifecycle manager, so it is not reset when OnViewCreate runs
		/// again.
		/// </summary>
		public bool DidShowWifiPopup()
		{
			return transactionLifecycleManager.DidShowWifiPopup;
		}

		public void SetDidShowWifiPopup(bool didShow)
		{
			transactionLifecycleManager.DidShowWifiPopup = didShow;
		}

		/// <summary>
		/// In edit mode this finishes editing. After an offline action it syncs first and navigates
		/// only if the sync succeeds. Otherwise it follows the normal forward path, which may show
		/// the bag banner.
		/// </summary>
		public void GoToCheckout()
		{
			if (SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
			{
				finishEditingOrder();
			}
			else if (LastActionWasOffline)
			{
				SyncOrderAndCheckout();
			}
			else
			{
				navigateForward();
			}
		}

		/// <summary>
		/// Returning true tells the caller that back navigation was consumed by finishing the
		/// admin's edit.
		/// </summary>
		public bool handledBackNavigation()
		{
			if (GetUserLifecycleManager().IsAdmin())
			{
				finishEditingOrder();
				return true;
			}

			return false;
		}

		public void goToBagsScreen()
		{
            SmartNavigator.Instance.Navigate<KnownItemsViewModel>();
		}

		void clearDepatments()
		{
			SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Clear();
		}

		/// <summary>
		/// The cart type is derived from the current order by the cart types configuration.
		/// </summary>
		public string[] getCartTypeKey()
		{
			return SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType(GetSmartOrder());
		}

		public ITransactionLifecycleManager GetTransactionLifecycleManager()
		{
			return transactionLifecycleManager;
		}

		/// <summary>
		/// Returns false without showing anything when there is no store, the store has no wifi
		/// name, the device is already connected, or the popup was already shown. When the popup is
		/// shown, its dismissal resumes scanning, marks it as shown and offers the deep-link popup.
		/// </summary>
		bool showWifiAvailablePopup()
		{
			Store store = GetSmartOrder().store;
			if (
					store == null ||
					string.IsNullOrEmpty(store.wifiName) ||
					SmartResolver.GetInstance<IWifiManager>().isConnected() ||
					DidShowWifiPopup()
				)
			{
				return false;
			}

			SmartResolver.GetInstance<IWifiPopupView>().show(store.wifiName,
				() =>
				{
					resumeDelegate.resumeScanner();
					SetDidShowWifiPopup(true);

					showDeepLinkPopupIfNeeded();
				}
			);

			return true;
		}

		/// <summary>
		/// Does nothing when bags are disabled. If bag types are already loaded, it only sets
		/// HasBags. Otherwise it looks them up for the order's store without a HUD, and
		/// FindShoppingBagsCallBack handles the result.
		/// </summary>
		void ExecuteFindShoppingBagsActionHandler()
		{
			if (!transactionLifecycleManager.GetBUConfiguration().shoppingBagsConfiguration.enable)
			{
				return;
			}
			IBYOBModelInspector inspector = SmartResolver.GetInstance<IBYOBModelInspector>();
			if (inspector.ShoppingBagTypes != null && inspector.ShoppingBagTypes.Count > 0)
			{
				HasBags = true;
				return;
			}
			long storeID = transactionLifecycleManager.GetSmartOrder().store.id;

			IFindShoppingBagsActionHandler findShoppingBagsActionHandler = SmartResolver.GetInstance<IFindShoppingBagsActionHandler>();
			findShoppingBagsActionHandler.Initialize(storeID);
			ExecuteActionHandlerAsync(findShoppingBagsActionHandler, false, FindShoppingBagsCallBack);
		}

		void FindShoppingBagsCallBack(ActionHandlerOutcome outcome)
		{
			IBYOBModelInspector inspector = SmartResolver.GetInstance<IBYOBModelInspector>();
			// A null type list makes the comparison false, so HasBags becomes false.
			HasBags = inspector.ShoppingBagTypes?.Count > 0;
			if (outcome == ActionHandlerOutcome.Success && HasBags)
			{
				showByobIfNeeded(ShoppingBagsBanner.StartShopping);
			}
		}

		/// <summary>
		/// Offered only when the shopper has a paid transaction and the navigator asks for it. It
		/// is throttled to once per more than 30 days using ticks cached under
		/// "deepLink_lastShowed".
		/// </summary>
		void showDeepLinkPopupIfNeeded()
		{
			IRetailerDeepLinkNavigator deepLinkNavigator = SmartResolver.GetInstance<IRetailerDeepLinkNavigator>();
			if (ShopperUtils.hasPaidTransaction() && deepLinkNavigator != null && deepLinkNavigator.shouldShowDeepLinkPopup())
			{
				long lastShowedTicks = SmartResolver.GetInstance<ICacher>().getLong("deepLink_lastShowed");
				DateTime now = DateTime.Now;
				// A cached value of 0 maps to DateTime.MinValue, so the 30-day check passes.
				DateTime lastShowed = new DateTime(lastShowedTicks);

				if ((now - lastShowed).TotalDays > 30)
				{
					// The timestamp is saved before the popup is shown, so declining it still
					// starts the 30-day wait.
					SmartResolver.GetInstance<ICacher>().SaveLong("deepLink_lastShowed", now.Ticks);
					SmartException sre = new SmartException(99401, ExceptionLevel.Approve);
					SmartPopup.Instance.Confirm(
                        sre,
						null,
						(bool confirm) =>
						{
							// Confirming navigates to the campaign and does not resume the
							// scanner; declining resumes it.
							if (confirm)
							{
								deepLinkNavigator.navigateToCampaign();
							}
							else
							{
								resumeDelegate.resumeScanner();
							}
						}
                    );
				}
			}
        }

        public void showCombinedItemsPopup(ScannedItem scannedItem)
		{
			// Only bundles have a details popup; other items are ignored.
			if (scannedItem != null && scannedItem is BundledScannedItem)
			{           
				SmartPopup.Instance.showBundleItemDetailsPopup(scannedItem as BundledScannedItem);
			}
		}

		#region scanned methods

		/// <summary>
		/// The detected data pattern, not the barcode symbology, chooses the handler. Cart, Order
		/// and unrecognised patterns are ignored here, and the scanner is not resumed for them.
		/// </summary>
		public void AddItem(BarcodeEntryParameters parameters, int quantity = 1, long? scannedItemId = null, double? weight = null)
		{
			DataPatternType barcodeType = SmartResolver.GetInstance<IBarcodeDataPattern>().GetDataPattern(parameters.barcode);

			switch (barcodeType)
			{
				case DataPatternType.Item:
				case DataPatternType.Bundle:
					handleScannedItem(parameters, quantity, scannedItemId, weight);
					break;
				case DataPatternType.Wave:
					handleScannedWave(parameters);
					break;
				case DataPatternType.Coupon:
					handleScannedCoupon();
					break;
				case DataPatternType.ShoppingBag:
					handleScannedShoppingBag(parameters, quantity);
					break;
				case DataPatternType.ManagerApproval:
					handleManagerApprovalBarcode(parameters.barcode);
					break;
				case DataPatternType.Cart:
				case DataPatternType.Order:
					break;
				default:
					break;
			}
		}

		void handleScannedItem(BarcodeEntryParameters parameters, int quantity, long? scannedItemId, double? weight)
		{
			didScanWaveBarcode = false;

			// Recorded before branching, because the offline path reads the barcode back from the
			// manager instead of from the parameters.
			transactionLifecycleManager.SetLastScannedBarcode(parameters.barcode);
			transactionLifecycleManager.SetLastScannedItemId(scannedItemId);

			// Check last scan was done while offline
			if (LastActionWasOffline)
			{
				// Handle this barcode scan while offline
				HandleItemScannedAfterOfflineDetected(quantity, parameters);
			}
			else
			{
				// Try to sync
				BarcodeEntryMethod entryMethod = new BarcodeEntryMethod(parameters.action, BarcodeEntryReason.ORDER);
				executeAddItemActionHandler(parameters, entryMethod, quantity, weight);
			}
		}

		/// <summary>
		/// The wave id is the raw barcode data. Scanning a wave ends shopping: the order is synced
		/// and checked out when the last action was offline, and otherwise the normal forward path
		/// is taken.
		/// </summary>
		void handleScannedWave(BarcodeEntryParameters parameters)
		{
			string waveId = parameters.barcode.Data;
			didScanWaveBarcode = true;
			SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(waveId);

			if (LastActionWasOffline)
			{
				SyncOrderAndCheckout();
			}
			else
			{
				navigateForward();
			}
		}

		/// <summary>
		/// Coupons are not added to the order; the user is alerted and scanning resumes at once.
		/// </summary>
		void handleScannedCoupon()
		{
			SmartPopup.Instance.Alert(new CouponIsScannedSmartException());
			resumeDelegate.resumeScanner();
		}

		void handleScannedShoppingBag(BarcodeEntryParameters parameters, int qty)
		{
			transactionLifecycleManager.SetLastScannedBarcode(parameters.barcode);
			// Bags are not order items, so any previous item id is cleared.
			transactionLifecycleManager.SetLastScannedItemId(null);

			// Check last scan was done while offline
			if (LastActionWasOffline)
			{
				// Handle this barcode scan while offline
				HandleBagScannedAfterOfflineDetected(qty, parameters);
			}
			else
			{
				// Try to sync
				long orderId = GetSmartOrder().id;

				IChangeShoppingBagsActionHandler changeShoppingBagsActionHandler = SmartResolver.GetInstance<IChangeShoppingBagsActionHandler>();
				changeShoppingBagsActionHandler.Initialize(parameters, qty, orderId);
                // The HUD is shown. The callback updates the order through updateOrder and then
                // refreshes and resumes again directly.
                ExecuteActionHandlerAsync(changeShoppingBagsActionHandler, true, (ActionHandlerOutcome outcome) =>
                {
                    updateOrder(outcome);
                    updateView();
                    resumeDelegate.resumeScanner();
                });
            }

        }

		public void deleteItemRow(ScannedItem scannedItem)
		{
			// Removes the whole row by passing the item's full quantity with a SELECTED action.
			BarcodeEntryParameters parameters = new BarcodeEntryParameters(scannedItem.scannedBarcode, BarcodeEntryAction.SELECTED);
			DeleteItem(parameters, scannedItem, scannedItem.quantity);
		}

		public void DeleteItem(BarcodeEntryParameters parameters, ScannedItem scannedItem, int quantity = 1)
		{
			transactionLifecycleManager.SetLastScannedBarcode(parameters.barcode);
			transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);

			// Check last scan was done while off
			if (LastActionWasOffline)
			{
				// Offline deletes are recorded as a negative quantity, so deleting 2 units passes
				// -2 to the offline handler.
				HandleItemScannedAfterOfflineDetected(-quantity, parameters, scannedItem.id);
			}
			else
			{
				// Try to sync

				BarcodeEntryMethod entryMethod = new BarcodeEntryMethod(parameters.action, BarcodeEntryReason.ORDER);
                executeDeleteItemActionHandler(parameters.barcode, entryMethod, scannedItem, quantity);
			}
		}

		/// <summary>
		/// Clears the offline flag before the request and keeps the barcode for the linked-item and
		/// markdown follow-ups. It cancels any basket calculation because the order is about to
		/// change. The HUD is shown unless silent is true, and the last scanned item id from the
		/// manager is passed along.
		/// </summary>
		void executeAddItemActionHandler(BarcodeEntryParameters entryParameters, BarcodeEntryMethod entryMethod, int quantity = 1, double? weight = null, bool silent = false)
		{
			LastActionWasOffline = false;
			lastBarcode = entryParameters.barcode;

			basketCalculation?.Cancel();

			IAddScannedItemActionHandler addScannedItemActionHandler = SmartResolver.GetInstance<IAddScannedItemActionHandler>();

			addScannedItemActionHandler.Initialize(
				GetSmartOrder().id,
				entryParameters.barcode,
				entryMethod,
				quantity,
				weight,
				(ActionHandlerOutcome outcome) => addItemCallback(outcome),
				transactionLifecycleManager.GetLastScannedItemId()
			);
			ExecuteActionHandlerAsync(addScannedItemActionHandler, !silent, (ActionHandlerOutcome outcome) => addItemCallback(outcome));
		}

		/// <summary>
		/// Follow-ups run in sequence: the overweight alert, the linked-item choice (which returns
		/// early), the markdown weight entry, then either gift-card navigation or the normal order
		/// update. The weight check comes next, and lastBarcode is cleared last.
		/// </summary>
		void addItemCallback(ActionHandlerOutcome outcome)
		{
			if (outcome == ActionHandlerOutcome.ItemOverweight)
			{
				SmartException sre = new SmartException(120, ExceptionLevel.Error);
				// The configured limit is converted by dividing by 1000 for kg and multiplying by
				// the grams-to-pounds factor for lb. It is then truncated, not rounded, to two
				// decimals: 2500 gives 2.5 kg, or 5.5115 lb truncated to 5.51.
				double maxAllowedWeight = GetUserLifecycleManager().GetBUConfiguration().advancedConfiguration.itemMaxAllowedWeight;

				if (UnitOfMeasureUtils.GetUnitOfMeasure() == UnitOfMeasure.Kg)
				{
					maxAllowedWeight = maxAllowedWeight / 1000;
				}
				else if (UnitOfMeasureUtils.GetUnitOfMeasure() == UnitOfMeasure.Lb)
				{
					maxAllowedWeight = maxAllowedWeight * 0.00220462262;
				}

				maxAllowedWeight = Math.Truncate(maxAllowedWeight * 100) / 100;
				var message = maxAllowedWeight + " " + LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasureUtils.GetUnitOfMeasure()));

                SmartPopup.Instance.Alert(sre, message);
			}
			// Returns early so that lastBarcode survives until the user picks an item. A valid
			// index re-adds the chosen linked barcode, reusing lastBarcode or creating a Code128
			// one. Cancelling clears lastBarcode.
			if (outcome == ActionHandlerOutcome.LinkedItemWarning)
			{
				SmartPopup.Instance.ShowLinkedItemPopup(
                    (int index) =>
					{
						ILinkedItemModelInspector inspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
						if (index >= 0 && index < inspector.Items.Count)
						{
							LinkedItem item = inspector.Items[index];
							if (lastBarcode == null)
							{
								lastBarcode = new SmartBarcode(item.barcode, BarcodeType.Code128);
							}
							else
							{
								lastBarcode.Data = item.barcode;
							}

							BarcodeEntryMethod entryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);

										executeAddItemActionHandler(new BarcodeEntryParameters(lastBarcode, BarcodeEntryAction.SELECTED), entryMethod);
						}
                    },
					() => { },
					() => { lastBarcode = null; }
                );
				
				resumeDelegate.resumeScanner();
				return;
			}
			if (outcome == ActionHandlerOutcome.MarkdownItem)
			{
				// Copied into a local because lastBarcode is cleared at the end of this method,
				// before the popup answers. The item is re-added as KEYED with the entered weight,
				// and only when the user confirmed and the weight is positive.
				SmartBarcode lastBarcodeScanned = lastBarcode;
				SmartPopup.Instance.showMarkdownItemPopup((bool didConfirm, double weight) =>
				{
					if (didConfirm && weight > 0)
					{
						AddItem(new BarcodeEntryParameters(lastBarcodeScanned, BarcodeEntryAction.KEYED), 1, null, weight);
					}
				});
			}
			if (outcome == ActionHandlerOutcome.ItemIsGiftCard)
			{
                SmartNavigator.Instance.Navigate<GiftCardValidationViewModel>();
			}
			else
			{
				// Releases the order on ScanError, then runs the common online or offline update.
				changeOrderCallbackBase(outcome);
				updateOrder(outcome);
			}

			checkWeightLimitIfNeeded();
			lastBarcode = null;
		}

		/// <summary>
		/// Example: with weightWarningItems at 5, totals of 5, 10 and so on trigger the check. A
		/// total of 0 also triggers it, because 0 % 5 is 0. The request runs without a HUD and
		/// resumes scanning when done.
		/// </summary>
		void checkWeightLimitIfNeeded()
		{
			if (numOfScansForWeightRequest == 0)
			{
				return;
			}
			if (GetSmartOrder().totalItems % numOfScansForWeightRequest == 0)
			{
				var calculateWeight = SmartResolver.GetInstance<ICalculateWeightActionHandler>();
				calculateWeight.Initialize();
                ExecuteActionHandlerAsync(calculateWeight, false, (ActionHandlerOutcome outcome) =>
				{
					resumeDelegate.resumeScanner();
                });
			}
		}

		/// <summary>
		/// Returns only when both the item and the barcode are null. The delete handler receives
		/// ExecuteActionHandlerAsync and starts its own execution, so this method does not execute
		/// it directly.
		/// </summary>
		void executeDeleteItemActionHandler(SmartBarcode barcode, BarcodeEntryMethod entryMethod, ScannedItem scannedItem = null, int quantity = 1, bool deleteAll = false, bool showHud = true)
		{
			if (scannedItem == null && barcode == null)
			{
				return;
			}

			LastActionWasOffline = false;

			basketCalculation?.Cancel();

			IDeleteScannedItem reduceScannedItemActionHandler = SmartResolver.GetInstance<IDeleteScannedItem>();

			BarcodeParameters parameters = new BarcodeParameters(barcode, entryMethod, quantity, scannedItem.id);


			reduceScannedItemActionHandler.Initialize(GetSmartOrder().id, scannedItem, parameters, deleteAll, showHud, (ActionHandlerOutcome outcome) =>
			{
				changeOrderCallbackBase(outcome);
				updateOrder(outcome);
			}, ExecuteActionHandlerAsync);
		}

		/// <summary>
		/// An Offline outcome alerts the user, resumes scanning and sets both the base
		/// lastOperationOffline field and the flag. Any other outcome clears the flag. Failed is
		/// passed on like Offline.
		/// </summary>
		void updateOrder(ActionHandlerOutcome outcome)
		{
			bool offline = outcome == ActionHandlerOutcome.Offline;
            checkOffline(offline);

            if (offline)
			{
				SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException());
				resumeDelegate.resumeScanner();

                lastOperationOffline = true;
                LastActionWasOffline = true;
            }
            else
			{
				LastActionWasOffline = false;
			}

			orderActionHandlerCallback(outcome == ActionHandlerOutcome.Offline || outcome == ActionHandlerOutcome.Failed);
		}

		/// <summary>
		/// Returns early when there is no order. Before the order is stored back, item errors
		/// without barcode data are removed, and the loop runs over a copy so that Remove does not
		/// break the enumeration. It then refreshes the view, clears IsLoading and may start a
		/// basket calculation.
		/// </summary>
		void orderActionHandlerCallback(bool offline)
		{
			SmartOrder order = GetSmartOrder();

			if (order == null)
			{
				return;
			}

			resumeDelegate.resumeScanner();

            if (order.itemErrors != null && order.itemErrors.Count > 0)
            {
                foreach (ItemErrorDto item in new List<ItemErrorDto>(order.itemErrors))
                {
                    if (item.barcode == null || item.barcode.Data == "")
                        order.itemErrors.Remove(item);
                }
            }
           

			transactionLifecycleManager.SetSmartOrder(order);
			updateView();
			IsLoading = false;

			executeBasketCalculationActionHandler();
		}

		public void AddDepartment(Department department, double price)
		{
			// Used by the DepartmentItemAction built in OnViewCreate, with a SELECTED entry method
			// by default.
			AddDepartment(department, price, new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER));
		}

		void AddDepartment(Department department, double price, BarcodeEntryMethod entryMethod, SmartBarcode smartBarcode = null)
		{
			IAddDepartmentItemActionHandler addDepartmentItemActionHandler = SmartResolver.GetInstance<IAddDepartmentItemActionHandler>();
			addDepartmentItemActionHandler.Initialize(GetSmartOrder().id, department, price, entryMethod, GetUserLifecycleManager().GetOpertorId(), addDepartmentCallback, smartBarcode);

			ExecuteActionHandlerAsync(addDepartmentItemActionHandler, true, addDepartmentCallback);
		}

		void addDepartmentCallback(ActionHandlerOutcome outcome)
		{
			// Runs the release check, then orderActionHandlerCallback, then updateOrder, which
			// calls orderActionHandlerCallback again after setting the offline state.
			changeOrderCallbackBase(outcome);
			orderActionHandlerCallback(outcome == ActionHandlerOutcome.Offline);
			updateOrder(outcome);
        }

		void changeOrderCallbackBase(ActionHandlerOutcome outcome)
		{
			// A ScanError outcome triggers a release of the order.
			if (outcome == ActionHandlerOutcome.ScanError)
			{
				executeReleaseOrderActionHandler();
			}
		}

		/// <summary>
		/// After an offline action, the refresh becomes an order sync without a HUD that invokes
		/// the callback. Otherwise OrderRefresh checks whether the order was pushed. Its completion
		/// resumes scanning, refreshes the view, invokes the callback, and recalculates the basket
		/// only for an active order.
		/// </summary>
		public void RefreshOrder(Action callback)
		{
			if (LastActionWasOffline)
			{
				SyncOrderAfterOfflineDetected(false, callback);
				return;	
			}
			var orderRefresh = new OrderRefresh();
			orderRefresh.CheckOrderPushed((order, c, sh) => this.ExecuteOrderlookupForOrderRefresh(order, c, sh), () =>
			{
				resumeDelegate.resumeScanner();
				updateView();
				callback?.Invoke();
				if (GetSmartOrder().status == OrderStatus.Active)
				{
					// Execute basket calculation
					executeBasketCalculationActionHandler();
				}
			}, false);
		}

		public bool allowPriceOverride()
		{
			bool isUser = GetUserLifecycleManager().IsAdmin();
			// Both admin rights and the allowPriceOverride setting are required; a missing
			// advancedConfiguration counts as not allowed.
			bool adminVerification = GetUserLifecycleManager().GetBUConfiguration().advancedConfiguration?.allowPriceOverride ?? false;

			if (!isUser || !adminVerification)
			{
				return false;
			}

			return true;
		}

		public void overridePrice(int position)
		{
			// Out-of-range positions, including -1 before the view starts, are ignored.
			if (position < 0 || ScannedItems.Count <= position)
			{
				return;
			}
			ScannedItem scannedItem = ScannedItems[position];

			transactionLifecycleManager.SetLastScannedBarcode(scannedItem.scannedBarcode);
			transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);
			// The popup calls executePriceOverrideActionHandler with the item and the entered
			// price.
			SmartPopup.Instance.ShowPriceOverridePopup(scannedItem, executePriceOverrideActionHandler);
		}

		void executePriceOverrideActionHandler(ScannedItem item, double newPrice)
		{
			IPriceOverrideActionHandler priceOverrideActionHandler = SmartResolver.GetInstance<IPriceOverrideActionHandler>();
			priceOverrideActionHandler.Initialize(GetSmartOrder().id, item, newPrice, GetUserLifecycleManager().GetOpertorId());
			ExecuteActionHandlerAsync(priceOverrideActionHandler, true, (ActionHandlerOutcome outcome) =>
			{
				// A None outcome means nothing changed, so the view is left as it is.
				if (outcome == ActionHandlerOutcome.None)
				{
					return;
				}

				IEditModeModelInspector inspector = SmartResolver.GetInstance<IEditModeModelInspector>();
				if (inspector != null && inspector.isEditMode)
				{
					// In edit mode this records whether the override succeeded.
					inspector.didPriceOverride = outcome == ActionHandlerOutcome.Success;
				}

				updateView();
				checkOffline(outcome == ActionHandlerOutcome.Offline);
			});
		}

		public void setClickedRowPosition(int position, bool shouldShowItemsPopup)
		{
			this.shouldShowItemsPopup = shouldShowItemsPopup;
			clickedRowPosition = position;
		}
		#endregion

		#region Handle Sync Methods

		/// <summary>
		/// Reads the barcode back from the manager, which the callers set just before. It builds an
		/// offline bundle or item depending on the barcode's pattern, and applies it to the active
		/// order, where a negative quantity means a delete. It then starts a sync with the HUD
		/// shown.
		/// </summary>
		void HandleItemScannedAfterOfflineDetected(int quantity, BarcodeEntryParameters barcodeEntryParameters, long? itemId = null)
		{
			OfflineItemHandler newOfflineItemHandler = new OfflineItemHandler();

			SmartBarcode lastBarcodeScanned = transactionLifecycleManager.GetLastScannedBarcode();
			ScannedItem offlineScannedItem;

			// Determine if it is a Bundle or an Item
			if (SmartResolver.GetInstance<IBarcodeDataPattern>().GetDataPattern(lastBarcodeScanned) == DataPatternType.Bundle)
			{
				offlineScannedItem = newOfflineItemHandler.generateOfflineBundledScannedItem(lastBarcodeScanned, quantity, barcodeEntryParameters.action);
			}
			else 
			{
				offlineScannedItem = newOfflineItemHandler.generateOfflineScannedItem(lastBarcodeScanned, quantity, barcodeEntryParameters.action);
			}

			newOfflineItemHandler.addOrUpdateOfflineItemInActiveOrder(offlineScannedItem, quantity, itemId);
			newOfflineItemHandler.removeItemFromActiveOrderListIfNeccessary();

			SyncOrderAfterOfflineDetected(true);
		}

		/// <summary>
		/// Mirrors the item path for bags: the bag is built from the barcode stored on the manager,
		/// applied to the active order, and followed by a sync with the HUD shown.
		/// </summary>
		void HandleBagScannedAfterOfflineDetected(int quantity, BarcodeEntryParameters barcodeEntryParameters)
		{
			OfflineBagHandler offlineBagHandler = new OfflineBagHandler();

			SmartBarcode lastBarcodeScanned = transactionLifecycleManager.GetLastScannedBarcode();

			ScannedShoppingBag scannedShoppingBag = offlineBagHandler.generateOfflineShoppingBag(lastBarcodeScanned, quantity, barcodeEntryParameters.action);
			offlineBagHandler.addOrUpdateOfflineItemInActiveOrder(scannedShoppingBag, quantity);
			offlineBagHandler.removeItemFromActiveOrderListIfNeccessary();

			SyncOrderAfterOfflineDetected(true);
		}

		/// <summary>
		/// Sets the flag before syncing so that it stays true if the sync fails;
		/// ExecuteOrderSyncActionHandler clears it on success. Whatever the outcome, the order
		/// callback and the caller's callback run last.
		/// </summary>
		void SyncOrderAfterOfflineDetected(bool showHud, Action callback = null)
		{
			LastActionWasOffline = true;
            ExecuteOrderSyncActionHandler(showHud, (ActionHandlerOutcome outcome, bool offline) =>
			{
                checkOffline(offline);
				if (outcome == ActionHandlerOutcome.OrderAlreadyInTill)
				{
					// Once the user dismisses the alert, OrderRefresh checks whether the order was
					// pushed, using the lookup for the refresh.
					SmartPopup.Instance.Alert(new AdviceNoteAlreadySentException(), null, () =>
					{
						var orderRefresh = new OrderRefresh();
						orderRefresh.CheckOrderPushed((order, c, sh) => ExecuteOrderlookupForOrderRefresh(order, c, sh) , null, true);

					});
				}

				if (outcome == ActionHandlerOutcome.OrderAlreadyPushed)
				{
					SmartPopup.Instance.Alert(new OrderPushedExcpetion());
				}
				else if (!offline && shouldShowOfflineItemErrors())
				{
					navigateToOfflineItemErrors(false);
					ExecuteFindShoppingBagsActionHandler();
				}

				orderActionHandlerCallback(true);
				callback?.Invoke();
			});
		}

		/// <summary>
		/// Marks the checkout as started so the basket calculation knows, then syncs with the HUD
		/// shown. An already-pushed order or an offline result shows an error popup. On success it
		/// goes to the item-errors screen if there are errors, and otherwise straight to the main
		/// navigator, skipping the bag banner and department clearing used by navigateForward.
		/// </summary>
		void SyncOrderAndCheckout()
		{
			if (basketCalculation != null)
				basketCalculation.ClickedOnCheckout = true;

			ExecuteOrderSyncActionHandler(true, (ActionHandlerOutcome outcome, bool offline) =>
			{
				orderActionHandlerCallback(offline);
				if (outcome == ActionHandlerOutcome.OrderAlreadyPushed)
				{
					checkOffline(true);
					showCheckoutOrderSyncErrorPopup(new OrderPushedExcpetion());
				}
				else if (offline)
				{
					checkOffline(true);
					showCheckoutOrderSyncErrorPopup(new TimeOutSmartException());
				}
				else
				{
					if (outcome != ActionHandlerOutcome.Success)
					{
						checkOffline(offline);
						if (basketCalculation != null)
							basketCalculation.ClickedOnCheckout = false;
						return;
					}

					if (shouldShowOfflineItemErrors())
					{
						navigateToOfflineItemErrors(true);
					}
					else
					{
						SmartResolver.GetInstance<IMainViewNavigator>().NavigateForward();
					}

				}
			});
		}

		void showCheckoutOrderSyncErrorPopup(SmartException smartException)
		{
			// The checkout flag is reset only when the alert is dismissed, but scanning resumes
			// right away.
			SmartPopup.Instance.Alert(smartException, null, () =>
			{
				if (basketCalculation != null)
					basketCalculation.ClickedOnCheckout = false;

			});
			resumeDelegate.resumeScanner();
		}

		#endregion

		/// <summary>
		/// Success clears the offline flag and starts a basket calculation; any other outcome sets
		/// the flag. The offline value passed to the callback is true when the outcome is Offline,
		/// when the base lastOperationOffline is set, or when the flag is set, so every non-success
		/// outcome reports offline.
		/// </summary>
		void ExecuteOrderSyncActionHandler(bool shouldShowHud, Action<ActionHandlerOutcome, bool> callback)
		{
			SmartOrder order = GetSmartOrder();
			IOrderSyncActionHandler orderSyncActionHandler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
			orderSyncActionHandler.Initialize(order, GetShopper(), GetDevice(), (ActionHandlerOutcome outcome) => changeOrderCallbackBase(outcome) );
			ExecuteActionHandlerAsync(orderSyncActionHandler, shouldShowHud, (ActionHandlerOutcome outcome) =>
			{
				if (outcome == ActionHandlerOutcome.Success)
				{
					LastActionWasOffline = false;
                    executeBasketCalculationActionHandler();
				}
				else
				{
					LastActionWasOffline = true;
				}
				changeOrderCallbackBase(outcome);
				callback(outcome, outcome == ActionHandlerOutcome.Offline || lastOperationOffline || LastActionWasOffline);
			});
		}

		/// <summary>
		/// Only ever sets the flag to true and never clears it. The scanner view is switched
		/// between offline and online mode on the main thread.
		/// </summary>
		void checkOffline(bool offline)
		{
			if (offline)
			{
				LastActionWasOffline = true;
			}

			InvokeOnMainThread(() =>
			{
				IScannerManager scannerManager = SmartResolver.GetInstance<IScannerManager>();
				if (scannerManager != null)
				{
					if (offline)
					{
						scannerManager?.SetOfflineModeToScannerView();
					}
					else
					{
						scannerManager?.SetOnlineModeToScannerView();
					}
				}
			});
		}

		bool shouldShowOfflineItemErrors()
		{
			IScannerManager scannerManager = SmartResolver.GetInstance<IScannerManager>();
			SmartOrder order = GetSmartOrder();

			// True only when a scanner manager is resolved and the order has at least one item
			// error.
			return scannerManager != null && order != null && order.itemErrors != null && order.itemErrors.Count > 0;
		}

		void navigateToOfflineItemErrors(bool moveForward)
		{
			List<ItemErrorDto> orderErrors = GetSmartOrder().itemErrors;

			IOnlineItemErrorsMobelInspector onlineItemErrorsMobelInspector = SmartResolver.GetInstance<IOnlineItemErrorsMobelInspector>();
			// The inspector receives the order's errors and whether the caller was checking out
			// (true) or syncing mid-shopping (false).
			onlineItemErrorsMobelInspector.split(orderErrors);
			onlineItemErrorsMobelInspector.shouldMoveForeward = moveForward;
            SmartNavigator.Instance.Navigate<OnlineItemErrorsViewModel>();
		}

		/// <summary>
		/// EndShopping means the user is leaving the screen. If the banner was already shown or
		/// bags are already in the order, it navigates forward at the end or resumes scanning at
		/// the start, and returns true. Otherwise the banner appears only when the store enables it
		/// for this phase and edit mode is off. A false return leaves navigation to the caller.
		/// </summary>
		bool showByobIfNeeded(ShoppingBagsBanner shoppingBagsBanner)
		{
			bool moveForeward = shoppingBagsBanner == ShoppingBagsBanner.EndShopping;
			if(GetApplicationAttributes().didShowByobBanner ||
				getBagsCount(GetSmartOrder().scannedShoppingBags) > 0)
			{
				if (moveForeward)
				{
					GetApplicationAttributes().didShowByobBanner = true;
					SmartResolver.GetInstance<IMainViewNavigator>().NavigateForward();
				}
				else
				{
					resumeDelegate.resumeScanner();
				}
				return true;
			}

			BusinessUnitShoppingBagConfiguration config = GetSmartOrder().store.configuration.shoppingBagsConfiguration;
			bool isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
			if (config != null && config.enable && config.shoppingBagsBanner == shoppingBagsBanner && !isEditMode) 
			{
				showByob(moveForeward, config.autoRemoveBannerInSec);
				return true;
			}

			return false;
		}

		void showByob(bool moveForeward, int autoRemoveBannerInSec)
		{
			SmartPopup.Instance.ShowByob(autoRemoveBannerInSec, (bool confirm) =>
			{
				// Only the end-of-shopping banner marks the banner as shown; the start banner
				// stores false.
				GetApplicationAttributes().didShowByobBanner = moveForeward;
				if (confirm)
				{
					// Confirming opens the bags screen and tells it to continue forward
					// afterwards.
					SmartResolver.GetInstance<IKnownItemsNavigator>().shouldMoveForward = true;
					goToBagsScreen();
				}
				else
				{
					if (moveForeward)
					{
						SmartResolver.GetInstance<IMainViewNavigator>().NavigateForward();
					}
					else
					{
						resumeDelegate.resumeScanner();
					}
				}
			});
		}

		/// <summary>
		/// Admins finish editing instead of checking out. Otherwise departments are cleared and the
		/// bag banner is tried first, with navigation happening directly only when no banner
		/// handled it.
		/// </summary>
		void navigateForward()
		{
			if (GetUserLifecycleManager().IsAdmin())
			{
				finishEditingOrder();
				return;
			}
			
			clearDepatments();
			
			if (!showByobIfNeeded(ShoppingBagsBanner.EndShopping))
			{
				SmartResolver.GetInstance<IMainViewNavigator>().NavigateForward();
			}
		}

		public void setBasketCalculationDelegate(IBasketCalculationDelegate basketCalculationDelegate)
		{
			// Ignored when there is no calculator or no delegate.
			if (basketCalculation == null || basketCalculationDelegate == null)
			{
				return;
			}

			basketCalculation.basketCalculationDelegate = basketCalculationDelegate;
		}

		public void removeBasketCalculationDelegate()
		{
			if (basketCalculation == null || basketCalculation.basketCalculationDelegate == null)
			{
				return;
			}

			// The old delegate is disposed before being detached.
			basketCalculation.basketCalculationDelegate.dispose();
			basketCalculation.basketCalculationDelegate = null;
		}

		public bool basketCalculationFinished()
		{
			// Without a calculator this reports false, so callers treat the basket as not
			// calculated.
			if (basketCalculation == null)
			{
				return false;
			}

			return basketCalculation.finishedSuccessfully;
		}

		protected override void executeBasketCalculationActionHandler()
		{
			// The cast to bool? makes a missing calculator compare as null, so the method returns
			// without calculating.
			if ((bool?)basketCalculation?.NeedsBasketCalculation() != true)
			{
				return;
			}

			// Runs silently, refreshes the view when done, and tells the calculator whether the
			// last action was offline.
			basketCalculation?.Execute(SilentExecuteActionHandlerAsync, updateView, LastActionWasOffline);
		}

		public override List<MenuComponent> getMenuComponents()
		{

			// The list is chosen by edit mode, and the hands-free scanner entry is appended to it
			// on each call.
			List<MenuComponent> components = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode ? editModeComponents : orderExistsComponents;

			components.Add(MenuComponent.ScannerHandsFree);

			return components;
		}
	}
}
