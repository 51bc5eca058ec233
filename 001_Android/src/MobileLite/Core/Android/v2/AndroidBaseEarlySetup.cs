/*
 * Registers the app's model factories and a few services with SmartResolver at startup.
 * CoreApplication.OnCreate calls Initialize on one instance and InitializeEssentials on another.
 * Initialize sets up the core layer with the attributes from createUnmutableAttributes and the
 * optional sampling layer. It then registers a creation delegate for each deserializable model
 * type, grouped by store, transaction, user and application data, and last registers the
 * deserializable creators as singletons. Subclasses supply the core setup and may override the
 * attribute, sampling, creator and language hooks.
 */
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.MivaLin.Model;
using Shared;
using Shared.MivaLin.Model;
using com.mivalin.devices.scale.api;
using com.mivalin.devices.api;

namespace com.mivalin.android.core
{
    public abstract class AndroidBaseEarlySetup
    {
        public void Initialize()
        {
            // The core setup runs before any model registration below, so anything it resolves
            // during Initialize cannot rely on those registrations.
            createCoreEarlySetup().Initialize(createUnmutableAttributes());
            // Sampling registers its essentials right after the core setup and before any model
            // type.
            CreateSamplingEarlySetup()?.RegisterEssential();

            RegisterStoreDeserializables();
            RegisterTransactionDeserializables();
            RegisterUserDeserializables();
            RegisterApplicationDeserializables();
            // Creators come last and go through a virtual method, so a subclass can change them
            // without touching the type registrations.
            RegisterDeserializableCreators();
        }

        /// <summary>
        /// Required hook that returns the core setup Initialize starts with.
        /// </summary>
        protected abstract ICoreEarlySetup createCoreEarlySetup();

        /// <summary>
        /// By default null is passed to the core setup's Initialize; subclasses override this to
        /// supply attributes.
        /// </summary>
        protected virtual UnmutableAttributes createUnmutableAttributes()
        {
            return null;
        }

        /// <summary>
        /// The default of null makes Initialize skip sampling setup through the null-conditional
        /// call.
        /// </summary>
        protected virtual ISamplingEarlySetup CreateSamplingEarlySetup()
        {
            return null;
        }

        private void RegisterApplicationDeserializables()
        {
            // Each registration stores a delegate that builds a new instance with the
            // parameterless constructor every time it is invoked, so no model object is shared
            // between uses.
            SmartResolver.RegisterType<IDeserializable<ApplicationAttributes>>(() => new ApplicationAttributes());

            SmartResolver.RegisterType<IDeserializable<Device>>(() => new Device());
            SmartResolver.RegisterType<IDeserializable<Member>>(() => new Member());
            SmartResolver.RegisterType<IDeserializable<AppUser>>(() => new AppUser());

            SmartResolver.RegisterType<IDeserializable<SmartAppConfiguration>>(() => new SmartAppConfiguration());
            SmartResolver.RegisterType<IDeserializable<GeneralConfiguration>>(() => new GeneralConfiguration());
            SmartResolver.RegisterType<IDeserializable<UserFlowConfiguration>>(() => new UserFlowConfiguration());
            SmartResolver.RegisterType<IDeserializable<AdminConfiguration>>(() => new AdminConfiguration());
            SmartResolver.RegisterType<IDeserializable<PubSubConfiguration>>(() => new PubSubConfiguration());

            SmartResolver.RegisterType<IDeserializable<LocalizationConfiguration>>(() => new LocalizationConfiguration());

            SmartResolver.RegisterType<IDeserializable<BusinessUnitValidationConfiguration>>(() => new BusinessUnitValidationConfiguration());
            SmartResolver.RegisterType<IDeserializable<BusinessUnitAdvancedConfiguration>>(() => new BusinessUnitAdvancedConfiguration());
            SmartResolver.RegisterType<IDeserializable<HandHeldDeviceConfiguration>>(() => new HandHeldDeviceConfiguration());
            SmartResolver.RegisterType<IDeserializable<HandHeldConfiguration>>(() => new HandHeldConfiguration());

            SmartResolver.RegisterType<IDeserializable<BusinessUnitShoppingBagConfiguration>>(() => new BusinessUnitShoppingBagConfiguration());

            SmartResolver.RegisterType<IDeserializable<SmartBUConfiguration>>(() => new SmartBUConfiguration());

            SmartResolver.RegisterType<IDeserializable<Language>>(() => new Language());

            SmartResolver.RegisterType<IDeserializable<Currency>>(() => new Currency());
        }

        private void RegisterUserDeserializables()
        {
            SmartResolver.RegisterType<IDeserializable<User>>(() => new User());
        }

        private void RegisterStoreDeserializables()
        {
            SmartResolver.RegisterType<IDeserializable<PaymentOption>>(() => new PaymentOption());
            SmartResolver.RegisterType<IDeserializable<MobilePaymentConnectivityDetails>>(() => new MobilePaymentConnectivityDetails());
            
            SmartResolver.RegisterType<IDeserializable<Scale>>(() => new Scale());
            SmartResolver.RegisterType<IDeserializable<SmartBox>>(() => new SmartBox());
            SmartResolver.RegisterType<IDeserializable<SmartBluetoothDevice>>(() => new SmartBluetoothDevice());
            SmartResolver.RegisterType<IDeserializable<SmartWifiDevice>>(() => new SmartWifiDevice());
            
            
            SmartResolver.RegisterType<IDeserializable<Department>>(() => new Department());
            SmartResolver.RegisterType<IDeserializable<OrderCounter>>(() => new OrderCounter());
            SmartResolver.RegisterType<IDeserializable<StoreActivity>>(() => new StoreActivity());

            SmartResolver.RegisterType<IDeserializable<ItemSampleResponse>>(() => new ItemSampleResponse());
            SmartResolver.RegisterType<IDeserializable<UnattachedSample>>(() => new UnattachedSample());
        }

        private void RegisterTransactionDeserializables()
        {
            // Transaction feature types are registered first, before the line-item, bag, order,
            // shopper and error types of this group.
            RegisterTransactionFeatures();

            SmartResolver.RegisterType<IDeserializable<LinkedItem>>(() => new LinkedItem());
            SmartResolver.RegisterType<IDeserializable<ScannedItem>>(() => new ScannedItem());
            SmartResolver.RegisterType<IDeserializable<OnlineScannedItem>>(() => new OnlineScannedItem());
            SmartResolver.RegisterType<IDeserializable<ScannedShoppingBag>>(() => new ScannedShoppingBag());

            SmartResolver.RegisterType<IDeserializable<ShoppingBag>>(() => new ShoppingBag());

            SmartResolver.RegisterType<IDeserializable<OrderFilter>>(() => new OrderFilter());
            SmartResolver.RegisterType<IDeserializable<OrderHeaderType>>(() => new OrderHeaderType());

            SmartResolver.RegisterType<IDeserializable<Shopper>>(() => new Shopper());
            SmartResolver.RegisterType<IDeserializable<ShopperDataExtender>>(() => new ShopperDataExtender());

            SmartResolver.RegisterType<IDeserializable<SmartOrder>>(() => new SmartOrder());

            // Error DTOs for plain, online and linked items are registered as separate types, each
            // resolving to its own class.
            SmartResolver.RegisterType<IDeserializable<ItemErrorDto>>(() => new ItemErrorDto());
            SmartResolver.RegisterType<IDeserializable<OnlineItemErrorDto>>(() => new OnlineItemErrorDto());
            SmartResolver.RegisterType<IDeserializable<LinkedItemErrorDto>>(() => new LinkedItemErrorDto());
            SmartResolver.RegisterType<IDeserializable<ProductScanningError>>(() => new ProductScanningError());
        }

        private void RegisterTransactionFeatures()
        {
            // These are the building-block types used inside transactions, from promotions and
            // identifiers to validation and score data; Store and ReasonType, the model the
            // override-reason list binds, are registered here too.
            SmartResolver.RegisterType<IDeserializable<Promotion>>(() => new Promotion());
            SmartResolver.RegisterType<IDeserializable<ItemIdentifier>>(() => new ItemIdentifier());
            SmartResolver.RegisterType<IDeserializable<Sample>>(() => new Sample());
            SmartResolver.RegisterType<IDeserializable<WeightSignatureDataExtender>>(() => new WeightSignatureDataExtender());
            SmartResolver.RegisterType<IDeserializable<Deposit>>(() => new Deposit());
            SmartResolver.RegisterType<IDeserializable<SalePrice>>(() => new SalePrice());

            SmartResolver.RegisterType<IDeserializable<BarcodeEntryMethod>>(() => new BarcodeEntryMethod());
            SmartResolver.RegisterType<IDeserializable<SmartAction>>(() => new SmartAction());
            SmartResolver.RegisterType<IDeserializable<SmartBarcode>>(() => new SmartBarcode());
            SmartResolver.RegisterType<IDeserializable<ItemDescription>>(() => new ItemDescription());
            SmartResolver.RegisterType<IDeserializable<ReasonType>>(() => new ReasonType());
            SmartResolver.RegisterType<IDeserializable<PriceReductionReward>>(() => new PriceReductionReward());
            SmartResolver.RegisterType<IDeserializable<Cart>>(() => new Cart());
            SmartResolver.RegisterType<IDeserializable<GuessedItem>>(() => new GuessedItem());
            SmartResolver.RegisterType<IDeserializable<GuessedCategory>>(() => new GuessedCategory());
            SmartResolver.RegisterType<IDeserializable<ValidationDetails>>(() => new ValidationDetails());

            SmartResolver.RegisterType<IDeserializable<ScaleResponse>>(() => new ScaleResponse());

            SmartResolver.RegisterType<IDeserializable<ValidationData>>(() => new ValidationData());
            SmartResolver.RegisterType<IDeserializable<Validation>>(() => new Validation());
            SmartResolver.RegisterType<IDeserializable<Score>>(() => new Score());
            SmartResolver.RegisterType<IDeserializable<Store>>(() => new Store());
        }

        /// <summary>
        /// This is virtual so a subclass can add creators, and an override that does not call base
        /// leaves these five creator interfaces unregistered.
        /// </summary>
        protected virtual void RegisterDeserializableCreators()
        {
            RegisterDeserializableCreator(new Shared.MivaLin.Model.Ceators.AppConfigurationDataExtenderCreator());
            RegisterDeserializableCreator(new Shared.MivaLin.Model.Ceators.ItemDataExtenderCreator());
            RegisterDeserializableCreator(new Shared.MivaLin.Model.Ceators.InterventionResultCreator());
            RegisterDeserializableCreator(new Shared.MivaLin.Model.Ceators.ItemWeightSignatureHeaderCreator());
            RegisterDeserializableCreator(new Shared.MivaLin.Model.Ceators.ValidatorResultCreator());
        }

        /// <summary>
        /// Unlike the type registrations, the given creator instance itself is registered as a
        /// singleton, so every resolution of IDeserializableCreator&lt;TModel&gt; returns that same
        /// object; TModel must implement ISerializable.
        /// </summary>
        protected void RegisterDeserializableCreator<TModel>(IDeserializableCreator<TModel> creator) where TModel : ISerializable
        {
            SmartResolver.RegisterSingleton<IDeserializableCreator<TModel>>(creator);
        }

        /// <summary>
        /// Runs on a separate early-setup instance from Initialize. The language check factory is
        /// registered before the ILanguageUtil singleton, and an override that skips base loses
        /// both.
        /// </summary>
        public virtual void InitializeEssentials() {
          initializeLanguageCheck();

          // One AndroidLanguageUtil is created here and shared by every resolution of
          // ILanguageUtil.
          SmartResolver.RegisterSingleton<ILanguageUtil>(new AndroidLanguageUtil());
        }

        protected virtual void initializeLanguageCheck()
        {
          // This is registered as a factory, so each resolution gets a new LanguageCheck, and
          // overriding this method lets a subclass swap in its own ILanguageCheck.
          SmartResolver.RegisterType<ILanguageCheck>(()=> new LanguageCheck());
        }
    }
}
