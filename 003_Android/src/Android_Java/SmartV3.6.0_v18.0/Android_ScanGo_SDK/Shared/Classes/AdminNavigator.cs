
/*
 * Routes admin, supervisor and sampler users to their screens, and moves them into and out of
 * order-edit and own-bags edit modes. NavigateToInitialView clears the shared per-store and
 * per-order inspector state so the user starts fresh. NavigateAsOperator reads that same resolved
 * state to resume the user's last screen, and falls back to NavigateToInitialView when nothing is
 * initialized. The edit-mode methods set flags on the resolved edit-mode inspector, and
 * NavigateAsOperator later reads those flags to pick a screen. Users who are neither admin,
 * supervisor nor sampler get no navigation from either entry point.
 */
namespace Shared
{
  public class AdminNavigatior : IAdminNavigatior
  {
    /// <summary>
    /// These two services are resolved once, when the navigator is created; every other dependency
    /// is resolved again on each call.
    /// </summary>
    IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
    IStoreActivityModelInspector storeSelectionModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();

    public void NavigateToInitialView()
    {
      SmartHttpClient.Instance.setUseAdminAuth(true);

      // Admin and supervisor share one branch. If this and isSampler are both false, the method
      // does nothing beyond switching admin auth on.
      bool isGreatPlainsUser = userLifecycleManager.IsAdmin() || userLifecycleManager.IsSupervisor();
      bool isSampler = userLifecycleManager.IsSampler();

      if (isGreatPlainsUser)
      {
        // Also clears the own-bags flag, and clears known scanned items when the current user type
        // is Operator.
        clearEditOrderMode();
        SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
        SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
        SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Clear();
        SmartResolver.GetInstance<IOrderListModelInspector>().Clear(); // So the last selected store's orders won't get shown upon switching stores.
        SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>().Clear();
        SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().Clear(); // Forces the user to select a store
        SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();

        // Several stores go to the selection screen. Exactly one store is auto-selected and goes
        // straight to its order list. No stores also lands on the selection screen.
        if (storeSelectionModelInspector.HasMultipleStores())
        {
          SmartNavigator.Instance.Navigate<AdminStoreSelectionViewModel>();
        }
        else if (storeSelectionModelInspector.HasStores())
        {
          Store store = storeSelectionModelInspector.StoreActivities[0].store;
          ISelectedStoreActivityModelInspector selectedStoreActivityInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
          // The selected-store inspector was cleared above, so it is initialized again before the
          // single store's fields are copied into it.
          selectedStoreActivityInspector.Initialize();
          selectedStoreActivityInspector.IsOrderingInActive = store.isOrderingInactive;
          selectedStoreActivityInspector.StoreId = store.id;
          selectedStoreActivityInspector.StoreName = store.name;
          selectedStoreActivityInspector.SetSelectedBUConfiguration(store.configuration);
          SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }
        else
        {
          SmartNavigator.Instance.Navigate<AdminStoreSelectionViewModel>();
        }
      }
      else if (isSampler)
      {
        // The sampling service may be absent, so each call is null-conditional. Sampling state is
        // reset before it is initialized so the sampler starts clean.
        var samplingLifecycleManager = SmartResolver.GetInstance<ISamplingLifecycleManager>();
        samplingLifecycleManager?.Reset();
        samplingLifecycleManager?.Initialize();
        SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateToInitialView();
      }
    }

    public void NavigateAsOperator()
    {
      SmartHttpClient.Instance.setUseAdminAuth(true);

      bool isGreatPlainsUser = userLifecycleManager.IsAdmin() || userLifecycleManager.IsSupervisor();
      bool isSampler = userLifecycleManager.IsSampler();

      if (isGreatPlainsUser)
      {
        // The checks run in priority order and the first match wins: active order, then sampling
        // session, operator box, box list, selected store, and finally a fresh initial view.
        if (SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder() != null)
        {
          // ValidationOverrideReasons
          if (SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().IsInitialized())
          {
            SmartNavigator.Instance.Navigate<ValidationOverrideReasonsViewModel>();
          }
          // EditMode
          else
          {
            IEditModeModelInspector editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();
            if (editModeModelInspector.isEditMode)
            {
              // Own-bags editing returns to the known-items screen. Ordinary order editing returns
              // to the main screen.
              if (editModeModelInspector.isEditOwnedBagsMode) {
                SmartNavigator.Instance.Navigate<KnownItemsViewModel>();
              } else {
                SmartNavigator.Instance.Navigate<MainViewModel>();
              }
            }
            // Stacked
            else {
              SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
            }
          }
        }
        else if (SmartResolver.GetInstance<ISamplingLifecycleManager>()?.IsInitialized() == true) {
          SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateAsSampler();
        }
        else if (SmartResolver.GetInstance<IOperatorBoxModelInspector>().IsInitialized())
        {
          SmartNavigator.Instance.Navigate<OperatorBoxViewModel>();
        }
        else if (SmartResolver.GetInstance<IOperatorBoxListModelInspector>().IsInitialized())
        {
          SmartNavigator.Instance.Navigate<OperatorBoxListViewModel>();
        }
        else if (SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().IsInitialized())
        {
          SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }
        else
        {
          // Nothing is in progress, so this falls back to the initial view, which clears the
          // inspector state as well.
          NavigateToInitialView();
        }
      }
      else if (isSampler) {
        // Unlike the initial view, this path initializes sampling without resetting it first.
        SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Initialize();
        SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateAsSampler();
      }
    }

    public void ExitAdmin()
    {
      SmartHttpClient.Instance.setUseAdminAuth(false);
      // Switching to a null user and signing in with null localization ends the admin session.
      SmartResolver.GetInstance<IUserLifecycleManager>().SwitchUser(null);
      SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(null);
    }

    public void NavigateToEditOrder()
    {
      IEditModeModelInspector editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();
      editModeModelInspector.Initialize();
      IDepartmentsModelInspector departmentsInspector = SmartResolver.GetInstance<IDepartmentsModelInspector>();
      departmentsInspector?.Initialize();
      // The edit flag is set after Initialize, so it is in place when MainViewModel opens.
      editModeModelInspector.isEditMode = true;

      ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
      SmartOrder order = transactionLifecycleManager.GetSmartOrder();
      // The filter status of the current order is stored so the edit screen knows which status the
      // edited order had.
      OrderHeaderType orderHeaderType = new OrderHeaderType(order);
      OrderFilterStatus orderFilterStatus = orderHeaderType.GetFilterStatus();
      editModeModelInspector.editedOrderStatus = orderFilterStatus;

      SmartNavigator.Instance.Navigate<MainViewModel>();
    }

    public void ExitEditOrderMode()
    {
      SmartHttpClient.Instance.setUseAdminAuth(false);
      clearEditOrderMode();
      // Edit mode is cleared by now, so NavigateAsOperator skips the edit screens. With an active
      // order it opens the validation reasons or the admin order page, and it switches admin auth
      // back on.
      NavigateAsOperator();
    }

    public void NavigateToEditOwnBags()
    {
      IEditModeModelInspector editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();
      editModeModelInspector.isEditOwnedBagsMode = true;
      editModeModelInspector.isEditMode = true;
      SmartNavigator.Instance.Navigate<KnownItemsViewModel>();
    }

    public void ExitEditOwnBagsMode()
    {
      // The flag is read before clearOwnBagsMode resets it.
      bool wasEditOwnedBagsMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditOwnedBagsMode;
      clearEditOwnBagsMode();
      // If own-bags mode was set, the whole order edit ends. Otherwise the user returns to the
      // main edit screen.
      if (wasEditOwnedBagsMode) {
        ExitEditOrderMode();
      } else {
        SmartNavigator.Instance.Navigate<MainViewModel>();
      }
    }

    void clearEditOrderMode()
    {
      clearEditOwnBagsMode();
      SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Clear();
      SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
    }

    void clearEditOwnBagsMode()
    {
      // Known scanned items are dropped only for Operator users. The own-bags flag is reset for
      // every user type.
      if (SmartResolver.GetInstance<IUserLifecycleManager>().GetUserType() == LifecycleUserType.Operator) {
        SmartResolver.GetInstance<ITransactionLifecycleManager>().ClearKnownScannedItems();
      }
      SmartResolver.GetInstance<IEditModeModelInspector>().isEditOwnedBagsMode = false;
    }
  }
}
