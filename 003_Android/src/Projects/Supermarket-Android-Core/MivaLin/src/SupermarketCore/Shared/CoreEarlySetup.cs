/*
 * Registers the core singletons and factories into SmartResolver during early startup. Initialize
 * stores an optional set of external UnmutableAttributes and then calls RegisterEssential, which
 * subclasses may override. Subclasses must supply the configuration flag. They can also supply a
 * sampling setup, whose registrations run last, and the default attributes used when none were
 * passed in.
 */
using Shared.MivaLin;
using Shared.MivaLin.Json;
using Shared.MivaLin.ViewModel.ModelInspector;
using Shared.MivaLin.Views;

namespace Shared {
    public abstract class CoreEarlySetup : ICoreEarlySetup {
        /// <summary>
        /// Null means Initialize was given nothing, so RegisterEssential falls back to
        /// CreateDefaultUnmutableAttributes.
        /// </summary>
        private UnmutableAttributes extUnmutableAttributes = null;

        protected abstract IConfigurationFlag CreateConfigurationFlag();

        /// <summary>
        /// The attributes are stored before registration because RegisterEssential reads them when
        /// it builds ApplicationLifecycleManager.
        /// </summary>
        public void Initialize(UnmutableAttributes extUnmutableAttributes = null) {
            this.extUnmutableAttributes = extUnmutableAttributes;
            RegisterEssential();
        }

        protected virtual void RegisterEssential() {
            // Registered under the type inferred from the method's return type,
            // IConfigurationFlag.
            SmartResolver.RegisterSingleton(CreateConfigurationFlag());
            SmartResolver.RegisterSingleton<IHistoricalOrdersModelInspector>(new HistoricalOrdersModelInspector());
            SmartResolver.RegisterSingleton<ISelectedHistoricalOrderModelInspector>(
                new SelectedHistoricalOrderModelInspector());
            SmartResolver.RegisterSingleton<IJsonSettings>(new SmartJsonSettings());
            SmartResolver.RegisterSingleton<IBagsModelInspector>(new BagsModelInspector());
            SmartResolver.RegisterSingleton<IOrderValidationModelInspector>(new OrderValidationModelInspector());
            SmartResolver.RegisterSingleton<IBYOBModelInspector>(new BYOBModelInspector());
            SmartResolver.RegisterSingleton<ISplitBillModelInspector>(new SplitBillModelInspector());
            SmartResolver.RegisterSingleton<IDepartmentsModelInspector>(new DepartmentsModelInspector());
            SmartResolver.RegisterSingleton<IEditModeModelInspector>(new EditModeModelInspector());
            SmartResolver.RegisterSingleton<IValidationOverrideReasonsListModelInspector>(
                new ValidationOverrideReasonsListModelInspector());
            SmartResolver.RegisterSingleton<IOperatorBoxListModelInspector>(
                new OperatorBoxListModelInspector());
            SmartResolver.RegisterSingleton<IOperatorBoxModelInspector>(
                new OperatorBoxModelInspector());
            SmartResolver.RegisterSingleton<IOrderListModelInspector>(
                new OrderListModelInspector());
            SmartResolver.RegisterSingleton<ISelectedOrderHeaderModelInspector>(
                new SelectedOrderHeaderModelInspector());
            SmartResolver.RegisterSingleton<ISelectedStoreActivityModelInspector>(
                new SelectedStoreActivityModelInspector());
            SmartResolver.RegisterSingleton<IStoreActivityModelInspector>(
                new StoreActivityModelInspector());
            SmartResolver.RegisterSingleton<ITransactionLifecycleManager>(
                new TransactionLifecycleManager());
            SmartResolver.RegisterSingleton<IUserLifecycleManager>(
                new UserLifecycleManager());
            SmartResolver.RegisterSingleton<IServiceErrorModelInspector>(
                new ServiceErrorModelInspector());
            SmartResolver.RegisterSingleton<IOnlineItemErrorsMobelInspector>(new OnlineItemErrorsMobelInspector());
            // Unlike the singletons around them, these two are registered with a factory lambda
            // rather than a prebuilt instance.
            SmartResolver.RegisterType<IMainViewTotalsFlag>(() => new MainViewTotalsFlag()); 
            SmartResolver.RegisterType<IEwpsViewTotalsFlag>(() => new EwpsViewTotalFlag()); 
            SmartResolver.RegisterSingleton<IRateModelInspector>(new RateModelInspector());
            
            // Passed-in attributes take precedence; the default set is created only when none were
            // given.
            var unmutableAttributes = extUnmutableAttributes ?? CreateDefaultUnmutableAttributes();
            SmartResolver.RegisterSingleton<IApplicationLifecycleManager>(
                new ApplicationLifecycleManager(unmutableAttributes)); // should be below UnmutablerAttributes dependency
            
            // The base returns null, so no sampling registrations happen unless a subclass
            // overrides CreateSamplingCoreEarlySetup. When one does, its registrations run after
            // all the core ones above.
            CreateSamplingCoreEarlySetup()?.RegisterEssential();
        }

        protected virtual void RegisterExtention() {
        }

        /// <summary>
        /// Override to add sampling registrations; the returned setup's RegisterEssential is called
        /// at the end of this class's RegisterEssential.
        /// </summary>
        protected virtual ISamplingCoreEarlySetup CreateSamplingCoreEarlySetup() {
            return null;
        }

        /// <summary>
        /// Used only when Initialize received no attributes.
        /// </summary>
        protected virtual UnmutableAttributes CreateDefaultUnmutableAttributes() {
            return new UnmutableAttributes();
        }
    }
}
