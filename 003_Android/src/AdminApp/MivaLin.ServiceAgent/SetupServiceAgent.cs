/*
 * Registers the app's service agents with SmartResolver so callers can resolve each agent by its
 * interface. Register first installs one CoreServiceUrlProvider as the IServiceUrlProvider
 * singleton, because agents resolve it inside their Initialize methods to pick their endpoints. It
 * then maps each agent interface to a factory that constructs a new agent object, and finally
 * calls RegisterExtension so a subclass can add its own registrations. RegisterMock is a separate
 * hook that Register does not call.
 */
using Shared;
using MivaLin.ServiceAgent.Google;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Subclasses customize setup through the two virtual hooks; Register itself is not virtual.
    /// </summary>
    public class SetupServiceAgent: ISetupServiceAgent
    {
        /// <summary>
        /// Must run before any agent is resolved, because each agent shown resolves
        /// IServiceUrlProvider in Initialize, and that provider is registered first here.
        /// </summary>
        public void Register()
        {
            // A single instance is registered, so every agent reads its URLs from the same
            // provider object.
            SmartResolver.RegisterSingleton<IServiceUrlProvider>(new CoreServiceUrlProvider());
			// Each factory builds a new agent rather than returning a shared one, because agents
			// keep per-request state such as order ids, callbacks and URLs in fields set by
			// Initialize. Sharing one object would let two requests overwrite each other's fields.
			// ChangePasswordServiceAgent, after a successful change that returns a token, replaces
			// the admin bearer authentication on SmartHttpClient.Instance.
			SmartResolver.RegisterType<IChangePasswordServiceAgent>(() =>
			{
				return new ChangePasswordServiceAgent();
			});

			// DigitalWalletServiceAgent returns only the deep link from its response, wrapped in
			// an ExternalCheckoutDeepLink.
			SmartResolver.RegisterType<IDigitalWalletServiceAgent>(() =>
            {
				return new DigitalWalletServiceAgent();
			});

			SmartResolver.RegisterType<ISubmitDigitalInvoiceServiceAgent>(() =>
            {
				return new SubmitDigitalInvoiceServiceAgent();
			});

            // AddScannedItemServiceAgent chooses between the admin and non-admin endpoint when
            // Initialize runs, not here, so the same registration serves both roles.
            SmartResolver.RegisterType<IAddScannedItemServiceAgent>(() =>
            {
                return new AddScannedItemServiceAgent();
            });

            // PriceOverrideServiceAgent, like AddScannedItemServiceAgent, reports through a
            // callback that takes the converted SmartOrder and Shopper.
            SmartResolver.RegisterType<IPriceOverrideServiceAgent>(() =>
            {
				return new PriceOverrideServiceAgent();
			});

			SmartResolver.RegisterType<IRemoveMultipleItemsServiceAgent>(() =>
            {
				return new RemoveMultipleItemsServiceAgent();
			});

			SmartResolver.RegisterType<IDeleteBundleServiceAgent>(() =>
            {
				return new DeleteBundleServiceAgent();
			});

			SmartResolver.RegisterType<IAddDepartmentItemServiceAgent>(() =>
            {
				return new AddDepartmentItemServiceAgent();
			});

			SmartResolver.RegisterType<IDeleteDepartmentItemServiceAgent>(() =>
            {
				return new DeleteDepartmentItemServiceAgent();
			});

			SmartResolver.RegisterType<IGetDepartmentsServiceAgent>(() =>
            {
				return new GetDepartmentsServiceAgent();
			});

			SmartResolver.RegisterType<IApproveInterventionServiceAgent>(() =>
			{
				return new ApproveInterventionServiceAgent();
			});

            // The plain, V1 and admin order lookups are three distinct interfaces, each with its
            // own agent class.
            SmartResolver.RegisterType<IOrderLookupServiceAgent>(() =>
            {
                return new OrderLookupServiceAgent();
            });

            // The V1 variant is registered under its own interface, so both lookup versions stay
            // resolvable side by side and callers pick one by the interface they request.
            SmartResolver.RegisterType<IOrderLookupV1ServiceAgent>(() =>
            {
                return new OrderLookupV1ServiceAgent();
            });

            SmartResolver.RegisterType<IAdminOrderLookupServiceAgent>(() =>
            {
                return new AdminOrderLookupServiceAgent();
            });

            SmartResolver.RegisterType<IScanCartServiceAgent>(() =>
            {
				return new ScanCartServiceAgent();
			});

			SmartResolver.RegisterType<IReleaseOrderServiceAgent>(() =>
            {
				return new ReleaseOrderServiceAgent();
			});

			SmartResolver.RegisterType<IOrderValidateServiceAgent>(() =>
			{
				return new OrderValidateServiceAgent();
			});

			SmartResolver.RegisterType<IOrderListServiceAgent>(() =>
            {
				return new OrderListServiceAgent();
			});

			SmartResolver.RegisterType<IGetStoreActivetiesServiceAgent>(() =>
			{
				return new GetStoreActivetiesServiceAgent();
			});

			SmartResolver.RegisterType<IOrderSyncServiceAgent>(() =>
			{
				return new OrderSyncServiceAgent();
			});

			SmartResolver.RegisterType<IItemWeightSignatureServiceAgent>(() =>
            {
			    // The generic agent is closed here over ItemWeightSignatureResponse and
			    // ItemWeightSignatureHeaderContract, so callers resolving
			    // IItemWeightSignatureServiceAgent get that concrete combination.
			    return new ItemWeightSignatureServiceAgent<Shared.MivaLin.Contracts.Responses.ItemWeightSignatureResponse, Shared.MivaLin.Contracts.Model.ItemWeightSignatureHeaderContract>();
			});

			SmartResolver.RegisterType<ISelectedWeightSignatureServiceAgent>(() =>
            {
				return new SelectedWeightSignatureServiceAgent();
			});

			SmartResolver.RegisterType<IRemoveWeightSignaturesServiceAgent>(() =>
            {
				return new RemoveWeightSignaturesServiceAgent();
			});

			SmartResolver.RegisterType<IAddWeightSignatureServiceAgent>(() =>
            {
				return new AddWeightSignatureServiceAgent();
			});

			SmartResolver.RegisterType<IGetCartServiceAgent>(() =>
            {
				return new GetCartServiceAgent();
			});

			SmartResolver.RegisterType<IHijackOrderServiceAgent>(() =>
            {
				return new HijackOrderServiceAgent();
			});

			SmartResolver.RegisterType<IGetBagsServiceAgent>(() =>
            {
				return new GetBagsServiceAgent();
			});

			SmartResolver.RegisterType<IAdminLoginServiceAgent>(() =>
            {
				return new AdminLoginServiceAgent();
			});

			SmartResolver.RegisterType<IBecomeAdminServiceAgent>(() =>
            {
				return new BecomeAdminServiceAgent();
			});

			// The interface and class names differ here: IValidationOverrideOrderServiceAgent
			// resolves to ValidationOverrideServiceAgent.
			SmartResolver.RegisterType<IValidationOverrideOrderServiceAgent>(() =>
			{
				return new ValidationOverrideServiceAgent();
			});

			SmartResolver.RegisterType<IOrderRescanServiceAgent>(() =>
			{
				return new OrderRescanServiceAgent();
			});

			SmartResolver.RegisterType<IShoppingExperienceServiceAgent>(() =>
			{
				return new ShoppingExperienceServiceAgent();
			});

            SmartResolver.RegisterType<IFindShoppingBagsServiceAgent>(() =>
            {
             	return new FindShoppingBagsServiceAgent();
            });
            SmartResolver.RegisterType<IAddShoppingBagsServiceAgent>(() =>
            {
             	return new AddShoppingBagsServiceAgent();
            });
            SmartResolver.RegisterType<IRemoveShoppingBagsServiceAgent>(() =>
            {
             	return new RemoveShoppingBagsServiceAgent();
            });
            SmartResolver.RegisterType<IManagerApprovalServiceAgent>(() =>
            {
             	return new ManagerApprovalServiceAgent();
            });
            SmartResolver.RegisterType<IManagerApprovalCheckServiceAgent>(() =>
            {
             	return new ManagerApprovalCheckServiceAgent();
            });
            SmartResolver.RegisterType<IGetOperatorBoxListServiceAgent>(() =>
            {
             	return new GetOperatorBoxListServiceAgent();
            });

            SmartResolver.RegisterType<IGetLiveWeightServiceAgent>(() =>
            {
                return new GetLiveWeightServiceAgent();
            });

            SmartResolver.RegisterType<IRebootWaverServiceAgent>(() =>
            {
                return new RebootWaverServiceAgent();
            });

            SmartResolver.RegisterType<IResetScaleServiceAgent>(() =>
            {
                return new ResetScaleServiceAgent();
            });

            SmartResolver.RegisterType<IGetLiveImageServiceAgent>(() =>
            {
                return new GetLiveImageServiceAgent();
            });

            SmartResolver.RegisterType<IRecognizeDataPatternServiceAgent>(() =>
            {
                return new RecognizeDataPatternServiceAgent();
            });

            SmartResolver.RegisterType<IAppConfigurationServiceAgent>(() =>
			{
				return new AppConfigurationServiceAgent();
			});

			// As with lookup, configuration and sign-in each have a versioned interface registered
			// next to the unversioned one.
			SmartResolver.RegisterType<IAppConfigurationV1ServiceAgent>(() =>
            {
				return new AppConfigurationV1ServiceAgent();
			});

			SmartResolver.RegisterType<IMobileConfigurationServiceAgent>(() =>
			{
				return new MobileConfigurationServiceAgent();
			});

			SmartResolver.RegisterType<IGetLinkedItemServiceAgent>(() =>
			{
				return new GetLinkedItemServiceAgent();
			});

			SmartResolver.RegisterType<ISignInServiceAgent>(() =>
            {
				return new SignInServiceAgent();
			});

			SmartResolver.RegisterType<ISignInV3ServiceAgent>(() =>
			{
				return new SignInV3ServiceAgent();
			});

			SmartResolver.RegisterType<IApproveEulaServiceAgent>(() =>
			{
				return new ApproveEulaServiceAgent();
			});

			SmartResolver.RegisterType<IRefreshTokenServiceAgent>(() =>
			{
				return new RefreshTokenServiceAgent();
			});

			SmartResolver.RegisterType<IGetAllStoresServiceAgent>(() =>
			{
				return new GetAllStoresServiceAgent();
			});

			SmartResolver.RegisterType<IRemoveCartServiceAgent>(() =>
			{
				return new RemoveCartServiceAgent();
			});

            SmartResolver.RegisterType<IGetOwnedPackagesServiceAgent>(() =>
            {
                return new GetOwnedPackagesServiceAgent();
            });

            // CalculateWeightServiceAgent needs no constructor arguments; its URL and callback
            // come from Initialize.
            SmartResolver.RegisterType<ICalculateWeightServiceAgent>(() =>
            {
                return new CalculateWeightServiceAgent();
            });

            SmartResolver.RegisterType<IGetVersionServiceAgent>(() =>
            {
                return new GetVersionServiceAgent();
            });

            SmartResolver.RegisterType<IValidateCustomerServiceAgent>(() =>
            {
                return new ValidateCustomerServiceAgent();
            });

            // GetHistoryServiceAgent likewise receives the customer id and callback in Initialize,
            // not through this factory.
            SmartResolver.RegisterType<IGetHistoryServiceAgent>(() =>
            {
                return new GetHistoryServiceAgent();
            });

            SmartResolver.RegisterType<IGetInvoiceFileServiceAgent>(() =>
            {
                return new GetInvoiceFileServiceAgent();
            });

            SmartResolver.RegisterType<IGetInvoiceImageServiceAgent>(() =>
            {
                return new GetInvoiceImageServiceAgent();
            });

            SmartResolver.RegisterType<IOrderScanServiceAgent>(() =>
            {
                return new OrderScanServiceAgent();
            });

            SmartResolver.RegisterType<IOrderRecoveryServiceAgent>(() =>
            {
                return new OrderRecoveryServiceAgent();
            });

            SmartResolver.RegisterType<IUploadFileServiceAgent>(() =>
            {
                return new UploadFileServiceAgent();
            });

            // GetGoogleCloudTokenServiceAgent comes from the MivaLin.ServiceAgent.Google namespace
            // imported above, and it is the last default registration before the extension hook.
            SmartResolver.RegisterType<IGetGoogleCloudTokenServiceAgent>(() =>
            {
				return new GetGoogleCloudTokenServiceAgent();
			});

			// Runs after every default registration, so an override sees the URL provider and all
			// agents already registered.
			this.RegisterExtension();
		}

		/// <summary>
		/// Empty by default and not called by Register; a subclass that overrides it needs its
		/// caller to invoke it separately.
		/// </summary>
		public virtual void RegisterMock() { }

		/// <summary>
		/// No-op by default; overriding it is how a subclass adds registrations without repeating
		/// the defaults above.
		/// </summary>
		protected virtual void RegisterExtension() { }
	}
}
