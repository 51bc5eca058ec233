/*
 * Registers the app's action handlers and model inspectors with SmartResolver so other code can
 * resolve them by interface. Action handlers are given as factory lambdas, while each model
 * inspector is constructed on the spot and handed over as one object. Register has to run before
 * anything resolves these interfaces. It ends by calling RegisterExtension, an empty virtual hook
 * that a subclass can override to add its own mappings after the base set.
 */
using MvvmCross;

namespace Shared {
    public class SetupActionHandler : ISetupActionHandler {

        /// <summary>
        /// Each call maps one interface to one concrete type, and no interface is registered twice
        /// in this list, so reordering lines does not change what any interface maps to. Running
        /// Register a second time repeats every registration and constructs a fresh set of
        /// inspector objects.
        /// </summary>
        public void Register() {
            // The lambda defers construction: no handler is built while Register runs, and each
            // invocation of the factory builds a new object.
            SmartResolver.RegisterType<IGetStoreActivetiesActionHandler>(() => { return new GetStoreActivetiesActionHandler(); });
            SmartResolver.RegisterType<IOrderListActionHandler>(() => { return new OrderListActionHandler(); });
            // Unlike the handlers, this inspector is created immediately, and that single object
            // is what the resolver receives. All seven ModelInspector registrations in this method
            // follow this pattern.
            SmartResolver.RegisterSingleton<IMultipleCartsModelInspector>(new MultipleCartsModelInspector());
            // The OrderValidate handler is registered next to its inspector instance, a pairing
            // repeated for OrderRecovery further down.
            SmartResolver.RegisterType<IOrderValidateActionHandler>(() => { return new OrderValidateActionHandler(); });
            SmartResolver.RegisterSingleton<IOrderValidateModelInspector>(new OrderValidateModelInspector());
            SmartResolver.RegisterType<IOrderLookupActionHandler>(() => { return new OrderLookupActionHandler(); });
            // The plain and V1 lookup handlers are separate interfaces, so a caller picks the
            // version by the type it resolves. The same holds for SignIn and SignInV3 and for
            // AppConfiguration and AppConfigurationV1 below.
            SmartResolver.RegisterType<IOrderLookupV1ActionHandler>(() => { return new OrderLookupV1ActionHandler(); });
            SmartResolver.RegisterType<IAdminOrderLookupActionHandler>(() => { return new AdminOrderLookupActionHandler(); });
            SmartResolver.RegisterType<IBecomeAdminActionHandler>(() => { return new BecomeAdminActionHandler(); });
            SmartResolver.RegisterType<IAdminLoginActionHandler>(() => { return new AdminLoginActionHandler(); });
            SmartResolver.RegisterType<IChangePasswordActionHandler>(() => { return new ChangePasswordActionHandler(); });
            SmartResolver.RegisterType<IApproveInterventionActionHandler>(() => { return new ApproveInterventionActionHandler(); });
            SmartResolver.RegisterSingleton<IInterventionModelInspector>(new InterventionModelInspector());
            SmartResolver.RegisterType<IRemoveMultipleItemsActionHandler>(() => { return new RemoveMultipleItemsActionHandler(); });
            SmartResolver.RegisterType<IHijackOrderActionHandler>(() => { return new HijackOrderActionHandler(); });
            SmartResolver.RegisterSingleton<IAdminOrderModelInspector>(new AdminOrderModelInspector());
            SmartResolver.RegisterType<IValidationOverrideActionHandler>(() => { return new ValidationOverrideActionHandler(); });
            SmartResolver.RegisterType<IOrderRescanActionHandler>(() => { return new OrderRescanActionHandler(); });
            SmartResolver.RegisterType<iScanCartActionHandler>(() => { return new ScanCartActionHandler(); });
            SmartResolver.RegisterType<IReleaseOrderActionHandler>(() => { return new ReleaseOrderActionHandler(); });
            SmartResolver.RegisterType<IShoppingExperienceActionHandler>(() => { return new ShoppingExperienceActionHandler(); });
			SmartResolver.RegisterType<IRecognizeDataPatternActionHandler>(() => { return new RecognizeDataPatternActionHandler(); });
			SmartResolver.RegisterType<IManagerApprovalActionHandler>(() => { return new ManagerApprovalActionHandler(); });
			SmartResolver.RegisterType<IManagerApprovalCheckActionHandler>(() => { return new ManagerApprovalCheckActionHandler(); });
            SmartResolver.RegisterType<IGetDepartmentsActionHandler>(() => { return new GetDepartmentsActionHandler(); });
            SmartResolver.RegisterType<IAddDepartmentItemActionHandler>(() => { return new AddDepartmentItemActionHandler(); });
            SmartResolver.RegisterSingleton<IAdminOrderDetailsTabsModelInspector>(new AdminOrderDetailsTabsModelInspector());
            SmartResolver.RegisterType<IPriceOverrideActionHandler>(() => { return new PriceOverrideActionHandler(); });
            // Registered through the same factory pattern as the action handlers, so each factory
            // invocation creates a new DeleteScannedItem.
            SmartResolver.RegisterType<IDeleteScannedItem>(() => { return new DeleteScannedItem(); });
            SmartResolver.RegisterType<IDeleteDepartmentItemActionHandler>(() => { return new DeleteDepartmentItemActionHandler(); });
            SmartResolver.RegisterType<IDeleteBundleActionHandler>(() => { return new DeleteBundleActionHandler(); });
            SmartResolver.RegisterType<IAddScannedItemActionHandler>(() => { return new AddScannedItemActionHandler(); });
            SmartResolver.RegisterType<IAddKnownItemActionHandler>(() => { return new AddKnownItemActionHandler(); });
            SmartResolver.RegisterType<IOrderSyncActionHandler>(() => { return new OrderSyncActionHandler(); });
            SmartResolver.RegisterType<IGetBagsActionHandler>(() => { return new GetBagsActionHandler(); });
            SmartResolver.RegisterType<IFindShoppingBagsActionHandler>(() => { return new FindShoppingBagsActionHandler(); });
            SmartResolver.RegisterType<IChangeShoppingBagsActionHandler>(() => { return new ChangeShoppingBagsActionHandler(); });
            SmartResolver.RegisterType<IGetOperatorBoxListActionHandler>(() => { return new GetOperatorBoxListActionHandler(); });
            SmartResolver.RegisterType<IRebootWaverActionHandler>(() => { return new RebootWaverActionHandler(); });
            SmartResolver.RegisterType<IGetLiveWeightActionHandler>(() => { return new GetLiveWeightActionHandler(); });
            SmartResolver.RegisterType<IResetScaleActionHandler>(() => { return new ResetScaleActionHandler(); });
            SmartResolver.RegisterType<IGetLiveImageActionHandler>(() => { return new GetLiveImageActionHandler(); });
            SmartResolver.RegisterType<ISignInActionHandler>(() => { return new SignInActionHandler(); });
            SmartResolver.RegisterType<ISignInV3ActionHandler>(() => { return new SignInV3ActionHandler(); });
            SmartResolver.RegisterType<IApproveEulaActionHandler>(() => { return new ApproveEulaActionHandler(); });
            SmartResolver.RegisterType<IRefreshTokenActionHandler>(() => { return new RefreshTokenActionHandler(); });
            SmartResolver.RegisterType<IAppConfigurationActionHandler>(() => { return new AppConfigurationActionHandler(); });
            SmartResolver.RegisterType<IAppConfigurationV1ActionHandler>(() => { return new AppConfigurationV1ActionHandler(); });
            SmartResolver.RegisterType<IMobileConfigurationActionHandler>(() => { return new MobileConfigurationActionHandler(); });
            SmartResolver.RegisterType<IGetAllStoresActionHandler>(() => { return new GetAllStoresActionHandler(); });
            SmartResolver.RegisterType<IRemoveCartActionhandler>(() => { return new RemoveCartActionHandler(); });
            SmartResolver.RegisterType<IGetOwnedPackagesActionHandler>(() => { return new GetOwnedPackagesActionHandler(); });
            SmartResolver.RegisterType<ICalculateWeightActionHandler>(() => { return new CalculateWeightActionHandler(); });
            SmartResolver.RegisterType<IValidateCustomerActionHandler>(() => { return new ValidateCustomerActionHandler(); });
            SmartResolver.RegisterType<IGetHistoryActionHandler>(() => { return new GetHistoryActionHandler(); });
            SmartResolver.RegisterType<IGetInvoiceFileActionHandler>(() => { return new GetInvoiceFileActionHandler(); });
            SmartResolver.RegisterType<IGetInvoiceImageActionHandler>(() => { return new GetInvoiceImageActionHandler(); });
            SmartResolver.RegisterType<IOrderRecoveryActionHandler>(() => { return new OrderRecoveryActionHandler(); });
            SmartResolver.RegisterSingleton<IOrderRecoveryModelInspector>(new OrderRecoveryModelInspector());
            SmartResolver.RegisterType<IOrderScanActionHandler>(() => { return new OrderScanActionHandler(); });
            SmartResolver.RegisterSingleton<IGiftCardValidationModelInspector>(new GiftCardValidationModelInspector());
            SmartResolver.RegisterType<IUploadFileActionHandler>(() => { return new UploadFileActionHandler(); });
            SmartResolver.RegisterType<IGetGoogleCloudTokenActionHandler>(() => { return new GetGoogleCloudTokenActionHandler(); });
            // Called last so an override registers after every base mapping; what happens when it
            // maps an interface already registered here depends on SmartResolver.
            RegisterExtension();
        }

        /// <summary>
        /// Empty in this class, so Register adds only the base mappings unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual void RegisterExtension() {

        }
    }

}
