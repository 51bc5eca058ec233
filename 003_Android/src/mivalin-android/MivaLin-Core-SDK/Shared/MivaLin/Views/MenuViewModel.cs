/*
 * Abstract base for menu view models: it holds preset lists of menu entries for different order
 * situations, arranges a chosen list into separator-divided sections, and runs the actions those
 * entries trigger. A subclass picks a preset through getMenuComponents and passes it to
 * ReOrderMenu, which filters it through three section builders and stores the result in components
 * via setComponnents. Actions resolve services through SmartResolver and move between screens
 * through SmartNavigator. Finishing an edit runs finishEditingOrder, then approves a shopping bag
 * intervention if one exists, then finishEditingOrderInternal chooses repost, recalculate or
 * exitEditMode. Releasing an order runs the release action handler and then ReleaseOrderFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Shared.MivaLin;
using Shared.MivaLin.Model;
using MivaLin;
using MvvmCross.Commands;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Interfaces;

namespace Shared
{
    /// <summary>
    /// Base Menu View Model.
    /// </summary>
    public abstract class MenuViewModel: BaseViewModel
    {

        /// <summary>
        /// The list the menu shows. setComponnents assigns a new list instead of changing this one,
        /// so code holding the old reference does not see updates.
        /// </summary>
        public List<MenuComponent> components;
		protected string _orderId;
		protected int _count;

		/// <summary>
		/// Preset entry lists, one per order situation. The references are readonly, but the lists
		/// themselves can still be changed.
		/// </summary>
		protected readonly List<MenuComponent> orderExistsComponents;
		protected readonly List<MenuComponent> noOrderComponents;
		protected readonly List<MenuComponent> checkoutComponets;
		protected readonly List<MenuComponent> unApprovedInterventionComponents;
		protected readonly List<MenuComponent> checkoutWithoutOrderComponnets;
		protected readonly List<MenuComponent> checkoutFailedComponnets;
		protected readonly List<MenuComponent> editModeComponents;
		protected readonly List<MenuComponent> backFromOfflineComponents;


        /// <summary>
        /// The order of entries inside each preset has no effect on the menu, because ReOrderMenu
        /// checks membership with Contains and adds entries in its own fixed order.
        /// </summary>
        protected MenuViewModel() {
			orderExistsComponents = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.Cart,
				MenuComponent.Items,
				MenuComponent.Reset,
				MenuComponent.History,
				MenuComponent.Language,
				MenuComponent.Currency,
				MenuComponent.Feedback,
				MenuComponent.Eula,
				MenuComponent.RetailerDeepLink
			};

			noOrderComponents = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.History,
				MenuComponent.Language,
				MenuComponent.Currency,
				MenuComponent.Feedback,
				MenuComponent.Eula,
				MenuComponent.RetailerDeepLink
			};

			checkoutComponets = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.Items,
				MenuComponent.NewOrder,
				MenuComponent.Language,
				MenuComponent.Currency,
				MenuComponent.Feedback,
				MenuComponent.Eula,
				MenuComponent.RetailerDeepLink
			};

			unApprovedInterventionComponents = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.Items,
				MenuComponent.NewOrder,
				MenuComponent.Language,
				MenuComponent.Currency,
				MenuComponent.Feedback,
				MenuComponent.Eula
			};

			checkoutWithoutOrderComponnets = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.NewOrder,
				MenuComponent.Language,
				MenuComponent.Currency,
				MenuComponent.Feedback,
				MenuComponent.Eula
			};

			checkoutFailedComponnets = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.Items,
				MenuComponent.Reset,
				MenuComponent.Feedback,
				MenuComponent.Eula
			};

			// The Separator listed here is dropped by ReOrderMenu, since no section builder looks
			// for it; separators only appear between non-empty sections.
			editModeComponents = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.Cart,
				MenuComponent.EditOwnedBags,
				MenuComponent.Items,
				MenuComponent.Reset,
				MenuComponent.Separator,
				MenuComponent.ExitEditMode
			};

			backFromOfflineComponents = new List<MenuComponent>
			{
				MenuComponent.Transaction,
				MenuComponent.Items,
				MenuComponent.Reset,
				MenuComponent.Language,
				MenuComponent.Currency,
				MenuComponent.Eula
			};
		} 

		/// <summary>
		/// Subclasses return the preset (or other list) that fits the current state; ReOrderMenu
		/// then filters and orders it.
		/// </summary>
		public abstract List<MenuComponent> getMenuComponents();

		public string OrderId
		{
			get => _orderId;
			set
			{
				_orderId = value;
				// Raises the change notification with an expression, so bound views refresh after
				// the backing field is set.
				this.RaisePropertyChanged(() => OrderId);
			}
		}

		public virtual int ItemsCount
		{
			get => _count; 
			set
			{
				_count = value;
				// Virtual so subclasses can change how the count is stored or notified.
				this.RaisePropertyChanged(() => ItemsCount);
			}
		}

		public IMvxCommand AddCart
		{
			get
			{
				// A new command is built on each get; every instance calls GoAddCart.
				return new MvxCommand(GoAddCart);
			}
		}

		public void GoAdminSignOut()
		{
			SmartResolver.GetInstance<IAdminNavigatior>().ExitAdmin();
		}

		void GoAddCart()
		{
            SmartNavigator.Instance.Navigate<ScanCartViewModel>();
		}

		public void AddMultipleCarts() {
            SmartNavigator.Instance.Navigate<ScanMultipleCartsViewModel>();
		}

		public void handleOnHandsFreeEnabled(object sender, bool isEnabled)
		{
			// The null-conditional call makes this a no-op when no scanner mode manager is
			// resolved.
			SmartResolver.GetInstance<IScannerModeManager>()?.setHandsFreeEnabled(isEnabled);
		}

		public void ReleaseOrder()
        {
            // Asks for confirmation first; only a confirmed answer runs the release handler, and
            // only a successful release reaches ReleaseOrderFinished.
            SmartPopup.Instance.Confirm(new NewOrderSmartException(), null,(confirm) => {
                if (confirm)
                    executeReleaseOrderActionHandler();
            });
        }

        protected virtual void ReleaseOrderFinished()
		{
			// A missing lifecycle manager counts as not admin.
			bool isAdminMode = GetUserLifecycleManager()?.IsAdmin() ?? false;
			// An admin in edit mode clears the edit state and leaves edit mode; every other case
			// shows the splash screen.
			if(isAdminMode && SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
			{
				SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
				exitEditMode();
			}

			else
				SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
		}
		public void editOwnedBags()
		{
			SmartResolver.GetInstance<IAdminNavigatior>().NavigateToEditOwnBags();
		}

		public void finishEditingOrder()
		{
			approveShoppingBagInterventionIfExists();
		}

		/// <summary>
		/// Approves a shopping bag intervention before finishing the edit when the order has one;
		/// without one, it finishes the edit at once.
		/// </summary>
		void approveShoppingBagInterventionIfExists()
		{
			ShoppingBagInterventionResult shoppingBagInterventionResult = GetShoppingBagInterventionResult();
			if (shoppingBagInterventionResult != null)
			{
				ExecuteApproveIntervention(shoppingBagInterventionResult);
			}
			else
				finishEditingOrderInternal();
		}

		void ExecuteApproveIntervention(AbstractInterventionResult interventionResult)
		{
			SmartResolver.GetInstance<IInterventionModelInspector>();
			IApproveInterventionActionHandler approveInterventionActionHandler = SmartResolver.GetInstance<IApproveInterventionActionHandler>();
			IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
			// The approver is set to the current operator name before the handler is initialized
			// with the order id.
			interventionResult.approverId = userLifecycleManager.GetOperatorName();
			approveInterventionActionHandler.Initialize(GetSmartOrder().id, interventionResult);
			// The completion ignores the outcome, so the edit finishes even if approval fails.
			ExecuteActionHandlerAsync(approveInterventionActionHandler, true, (outcome) =>
			{
				finishEditingOrderInternal();
			});
		}

		/// <summary>
		/// Returns the first ShoppingBagInterventionResult in the order's results, or null when the
		/// list is null, empty or has none of that type.
		/// </summary>
		ShoppingBagInterventionResult GetShoppingBagInterventionResult()
		{
			SmartOrder smartOrder = GetSmartOrder();
			if (smartOrder.interventionResults == null || smartOrder.interventionResults.Count == 0)
				return null;
			foreach(AbstractInterventionResult interventionResult in smartOrder.interventionResults)
			{
				if (interventionResult is ShoppingBagInterventionResult)
					return interventionResult as ShoppingBagInterventionResult;
			}
			return null;
		}

		void finishEditingOrderInternal()
		{
			IEditModeModelInspector editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();
			if (editModeModelInspector.didMakeChanges())
			{
				// A missing configuration at any level counts as allowed (?? true). With changes
				// made and status PendingPayment or Validated the order is resent. Otherwise it is
				// recalculated only when the last validation has data (a null lastValidation makes
				// the comparison false), and in all remaining cases edit mode simply exits.
				if ((SmartResolver.GetInstance<ITransactionLifecycleManager>()?.GetBUConfiguration()?.advancedConfiguration?.allowResendingOrderToPOS ?? true) &&
					(editModeModelInspector.editedOrderStatus == OrderFilterStatus.PendingPayment || editModeModelInspector.editedOrderStatus == OrderFilterStatus.Validated))
				{
					repost();
				}
				else if (GetSmartOrder().validation.lastValidation?.validationData.Count > 0)
					recalculate();
				else
					exitEditMode();
			}
			else
				exitEditMode();
		}

		void exitEditMode()
		{
			removeOrderFromCache(GetSmartOrder().id);
			SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOrderMode();
		}

		protected void recalculate()
		{
			// Returns without leaving edit mode; finishEditingOrderInternal only calls this after
			// checking that lastValidation has data.
			if (GetSmartOrder().validation.lastValidation == null)
				return;

			long orderId = GetSmartOrder().id;
			IOrderValidateActionHandler orderValidateActionHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();

			IRecalculatePrompt prompt = SmartPopup.Instance.getRecalculatePrompt(false);
			prompt.show();
			// Both the success and the error callback hide the prompt and end in exitEditMode; the
			// error path first shows an alert.
			orderValidateActionHandler.Initialize(orderId, true, (outcome) =>
			{
				prompt.hide();
				exitEditMode();
			}, (smartException) => {
				prompt.hide();
				SmartPopup.Instance.Alert(smartException, null, () => { exitEditMode(); });
			});
			// This completion acts only on failure. Unapproved interventions raise error 206,
			// which alerts and then exits edit mode; any other failure exits directly.
			ExecuteActionHandlerAsync(orderValidateActionHandler, true, (outcome) => {
				prompt.hide();
				if (outcome != ActionHandlerOutcome.Success)
				{
					if (outcome == ActionHandlerOutcome.UnapprovedInterventions)
					{
						postOrderErrorCallback(new SmartException(206,ExceptionLevel.Error));
					}
					else
						exitEditMode();
				}
			});

		}

		void repost()
		{
			IRecalculatePrompt prompt = SmartPopup.Instance.getRecalculatePrompt(true);
			prompt.show();
			// The delegate lets the payment options manager run its action handlers through this
			// view model's ExecuteActionHandlerAsync, so they behave like this class's own
			// handlers.
			SmartResolver.GetInstance<IPaymentOptionsManager>()?.resendOrder(delegate(IActionHandlerBase actionHandler, bool showErrors, Action<ActionHandlerOutcome> completion){
					ExecuteActionHandlerAsync(actionHandler, showErrors, completion);
				}, false, (outcome) =>
				{
					if (outcome == ActionHandlerOutcome.Success)
					{
						// On success the prompt stays up for 1500 ms. The continuation runs off
						// the UI thread, so hiding the prompt and exiting are marshalled back with
						// InvokeOnMainThread.
						Task.Delay(1500).ContinueWith(_ =>
						{
							InvokeOnMainThread(() =>
							{
								prompt.hide();
								exitEditMode();
							});
						});
					}
					else if (outcome == ActionHandlerOutcome.UnapprovedInterventions)
					{
						InvokeOnMainThread(() =>
						{
							prompt.hide();
							postOrderErrorCallback(new SmartException(206,ExceptionLevel.Error));
						});
					}
					else
						InvokeOnMainThread(() =>
						{
							prompt.hide();
							exitEditMode();
						});
				}
			, postOrderErrorCallback);
		}

		/// <summary>
		/// Shows the error and then leaves edit mode once the alert is closed. It returns true to
		/// the caller that passes in the error.
		/// </summary>
		bool postOrderErrorCallback(SmartException smartException)
		{
			SmartPopup.Instance.Alert(smartException, null,() => { exitEditMode(); });
			return true;
		}

		void removeOrderFromCache(long orderId)
		{
			// The cache key is the order id as a string, so 42 is removed under "42".
			SmartResolver.GetInstance<ICacher>().removeObjectForKey(orderId.ToString());
		}

        /// <summary>
        /// Opens the intervention approval page only when the user confirmed.
        /// </summary>
        protected void approveAction(bool confirm)
        {
            if (confirm)
                GoToApproveIntervention();
        }

        public IMvxCommand SwitchToOffline
        {
            get
            {
                return new MvxCommand(() =>
                {
                    TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
                    NewOrderSmartException prompt = new NewOrderSmartException();
                    prompt.okText = LanguageUtils.LocalizedString("approve");
                    // Not in mock mode without an order: switch to mock and finish. Not in mock
                    // mode with an order: release it first, and switchToOfflineCallback runs as
                    // the success callback before ReleaseOrderFinished. In mock mode: switch back
                    // to the server loader and service agent registration.
                    SmartPopup.Instance.Confirm(prompt, null, async (confirm) =>
                    {

                        tcs.TrySetResult(confirm);

                        if (confirm)
                        {
                            if (!GetApplicationAttributes().isMock)
                            {
                                if (GetSmartOrder() == null)
                                {
                                    switchToOfflineCallback();
                                    ReleaseOrderFinished();
                                }
                                else
                                    executeReleaseOrderActionHandler(switchToOfflineCallback);
                            }
                            else
                            {
                                GetApplicationAttributes().isMock = false;
                                SmartResolver.RegisterSingleton<IAsyncLoader>(new ServerAsyncLoader());
                                SmartResolver.GetInstance<ISetupServiceAgent>().Register();
                                ReleaseOrderFinished();
                            }
                        }
                    });
                });
            }
        }

		public void NavigateToRetailDeepLink()
		{
			SmartResolver.GetInstance<IRetailerDeepLinkNavigator>()?.navigateToRetailerApp();
		}

		void switchToOfflineCallback()
		{
            // Marks the app as mock, registers the mock service agent and resets the transaction
            // lifecycle, in that order.
            GetApplicationAttributes().isMock = true;
            SmartResolver.GetInstance<ISetupServiceAgent>().RegisterMock();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().Reset();
		}

        protected void GoToApproveIntervention()
        {
            // Clears edit and department state, then makes the order page open on the intervention
            // tab and look the order up again; these must be set before Navigate for the new page
            // to read them.
            SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
			SmartResolver.GetInstance<IDepartmentsModelInspector>().Clear();
            ISelectedOrderHeaderModelInspector selectedOrderHeaderModelInspector = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();
			selectedOrderHeaderModelInspector.selectedTab = AdminOrderDetailsIndex.Intervention;
			selectedOrderHeaderModelInspector.shouldDoOrderLookup = true;
            SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
        }

        protected void executeReleaseOrderActionHandler(Action successCallback = null, Action errorCallback = null)
        {
            IReleaseOrderActionHandler releaseOrderActionHandler = SmartResolver.GetInstance<IReleaseOrderActionHandler>();

            // Requires a current smart order, since its id is read here. The success callback runs
            // before ReleaseOrderFinished; the error callback replaces it on any outcome other
            // than Success.
            releaseOrderActionHandler.Initialize(GetSmartOrder().id, false);
            ExecuteActionHandlerAsync(releaseOrderActionHandler, true, (outcome) => {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    successCallback?.Invoke();
                    ReleaseOrderFinished();
                }
                else
                {
                    errorCallback?.Invoke();
                }
            });
        }

		/// <summary>
		/// Example with orderExistsComponents for a non-operator, shopping bags disabled, a single
		/// currency, a registered deep link navigator and no mock: the result is Transaction, Cart,
		/// Items, Reset, Separator, Language, History, Separator, Eula, RetailerDeepLink. Feedback
		/// never appears, because no section builder checks for it.
		/// </summary>
		public virtual void ReOrderMenu(List<MenuComponent> newComponnents)
		{
			List<MenuComponent> newMenuComponents = new List<MenuComponent>();
			List<MenuComponent> firstSection = createFirstSection(newComponnents);
			if (firstSection.Count > 0)
			{
				newMenuComponents.AddRange(firstSection);
				newMenuComponents.Add(MenuComponent.Separator);
			}

			firstSection = createSecondSection(newComponnents);
			if (firstSection.Count > 0)
			{
				newMenuComponents.AddRange(firstSection);
				newMenuComponents.Add(MenuComponent.Separator);
			}

			firstSection = createThirdSection(newComponnents);
			if (firstSection.Count > 0)
			{
				newMenuComponents.AddRange(firstSection);
				newMenuComponents.Add(MenuComponent.Separator);
			}

			// Removes the separator left after the last non-empty section.
			if (newMenuComponents[newMenuComponents.Count - 1] == MenuComponent.Separator)
				newMenuComponents.RemoveAt(newMenuComponents.Count - 1);

			setComponnents(newMenuComponents);
		}

		protected void setComponnents(List<MenuComponent> componentList)
		{
			// Also removes a trailing Separator from the list passed in, so that list is changed
			// in place.
			components = new List<MenuComponent>();
			if (componentList.Count > 0)
			{
				if (componentList[componentList.Count - 1] == MenuComponent.Separator)
					componentList.RemoveAt(componentList.Count - 1);
				components.AddRange(componentList);
			}
		}

		List<MenuComponent> createFirstSection(List<MenuComponent> componnentList){
			List<MenuComponent> firstSection = new List<MenuComponent>();

			// Operators (LifecycleUserType.Operator) do not get Reset or NewOrder in this section.
			bool isAdmin = GetUserLifecycleManager()?.GetUserType() == LifecycleUserType.Operator; 
			if(componnentList.Contains(MenuComponent.Transaction))
				firstSection.Add(MenuComponent.Transaction);
			if(componnentList.Contains(MenuComponent.Cart))
				firstSection.Add(MenuComponent.Cart);
			// EditOwnedBags is kept only when shopping bags are explicitly enabled; a null
			// configuration drops it.
			if(componnentList.Contains(MenuComponent.EditOwnedBags) && (SmartResolver.GetInstance<ITransactionLifecycleManager>().GetBUConfiguration()?.shoppingBagsConfiguration?.enable == true )){
				firstSection.Add(MenuComponent.EditOwnedBags);
			}

			if(componnentList.Contains(MenuComponent.Items))
				firstSection.Add(MenuComponent.Items);
			if(!isAdmin && componnentList.Contains(MenuComponent.Reset))
				firstSection.Add(MenuComponent.Reset);
			if(!isAdmin && componnentList.Contains(MenuComponent.NewOrder))
				firstSection.Add(MenuComponent.NewOrder);

			return firstSection;
		}

		List<MenuComponent> createSecondSection(List<MenuComponent> componnentList){
			bool supportsCurrencies = SmartResolver.GetInstance<IConfigurationFlag>().supportsMultipleCurrencies();
			bool isAdmin = GetUserLifecycleManager()?.GetUserType() == LifecycleUserType.Operator;
			List<MenuComponent> secondSection = new List<MenuComponent>();

			if(componnentList.Contains(MenuComponent.Language))
				secondSection.Add(MenuComponent.Language);
			// The non-short-circuit & evaluates both operands, but the result is the same as &&.
			if(componnentList.Contains(MenuComponent.Currency) & supportsCurrencies)
				secondSection.Add(MenuComponent.Currency);
			if(!isAdmin && componnentList.Contains(MenuComponent.History))
				secondSection.Add(MenuComponent.History);

			return secondSection;
		}

		List<MenuComponent> createThirdSection(List<MenuComponent> componnentList){
			List<MenuComponent> thirdSection = new List<MenuComponent>();

			if(componnentList.Contains(MenuComponent.Eula))
				thirdSection.Add(MenuComponent.Eula);
			if(componnentList.Contains(MenuComponent.ExitEditMode))
				thirdSection.Add(MenuComponent.ExitEditMode);
			// Deep link and hands-free entries are shown only when a matching service is
			// registered, so the menu never offers an action that cannot be resolved.
			if(componnentList.Contains(MenuComponent.RetailerDeepLink) && SmartResolver.CanGetInstance<IRetailerDeepLinkNavigator>())
				thirdSection.Add(MenuComponent.RetailerDeepLink);
			if(componnentList.Contains(MenuComponent.ScannerHandsFree) && SmartResolver.CanGetInstance<IScannerModeManager>())
				thirdSection.Add(MenuComponent.ScannerHandsFree);

			// Mock is added when mock is supported or active, even if the input list does not
			// contain it.
			bool supportsMock = GetUnmutableAttributes().supportsMock;
			bool isMock = GetApplicationAttributes().isMock;
			if(supportsMock || isMock){
				thirdSection.Add(MenuComponent.Mock);
			}		

			return thirdSection;
		}

        public bool isLanguageSupported(string language)
        {
            return SmartResolver.GetInstance<ILanguageCheck>().isLanguageSupported(language);
        }

		/// <summary>
		/// Navigates to this instance's runtime type, so a subclass reloads its own screen.
		/// </summary>
		public virtual void Reload(){
			SmartNavigator.Instance.Navigate(this.GetType());
		}
    }
}
