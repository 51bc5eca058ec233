/*
 * Declares the contracts for action handlers, model inspectors, navigators and platform services.
 * Handlers extend IActionHandlerBase, whose ExecuteAsync takes no arguments. Each handler
 * interface therefore adds an Initialize or initialize method that carries the order id, item,
 * barcode or credentials the run needs. Several Initialize methods, and
 * IBasketCalculation.Execute, also accept a delegate that takes an IActionHandlerBase and an
 * outcome callback, so running nested handlers is supplied by the caller. Model inspectors expose
 * shared lists and flags, and many of them also extend ISavedStateOwner.
 */
using System.Threading.Tasks;
using Shared.MivaLin.Model;

namespace Shared
{
    /// <summary>
    /// Base of the handler interfaces. ExecuteAsync has no parameters, so its inputs must come from
    /// the derived Initialize methods; Cancel is its only other member.
    /// </summary>
    public interface IActionHandlerBase
    {
        Task<ActionHandlerOutcome> ExecuteAsync();

        void Cancel();
    }

    /// <summary>
    /// Not derived from IActionHandlerBase: its ExecuteAsync yields a string rather than an
    /// outcome, and it has no Cancel.
    /// </summary>
    public interface IActionHandlerStringBase
    {
        Task<string> ExecuteAsync();
    }

    public interface IAddDepartmentItemActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// price is a double, matching the Department and double that SellByDepartmentViewHolder
        /// passes to its confirm callback. smartBarcode may be omitted and defaults to null, while
        /// userId is nullable but must still be passed.
        /// </summary>
        void Initialize(long orderId, Department department, double price, BarcodeEntryMethod entryMethod, long? userId, 
            System.Action<ActionHandlerOutcome> warningCallback, com.mivalin.devices.api.SmartBarcode smartBarcode = null);
    }

    public interface IAddKnownItemActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// quantity and warningCallback are required; scannedItemId is optional and defaults to
        /// null.
        /// </summary>
        void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, int quantity, 
            System.Action<ActionHandlerOutcome> warningCallback, long? scannedItemId=null);
    }

    /// <summary>
    /// Row callbacks for add and remove buttons. Delete takes a shouldDeleteRow flag and an
    /// optional sender defaulting to null, whereas Add must be given a sender.
    /// </summary>
    public interface IAddRemoveButtonsDelegate
    {
        void Add(ScannedItem scannedItem, object sender);

        void Delete(ScannedItem scannedItem, bool shouldDeleteRow, object sender = null);

        void showQuantitySpinner(int position, object sender);

        void hideQuantitySpinner();

        void viewCombinedItemsAction(ScannedItem scannedItem);
    }

    /// <summary>
    /// Extends IDotsMenuDelegate; viewDelegate has a setter, so the owner can replace the object
    /// that receives AddSample and MenuUpdated calls.
    /// </summary>
    public interface IAddSampleView : IDotsMenuDelegate
    {
        IAddSampleViewDelegate viewDelegate { get; set; }

        void OnAttachedToWindow();

        void OnDetachedFromWindow();
    }

    public interface IAddSampleViewDelegate
    {
        /// <summary>
        /// AddSample receives the sample as text and a callback to run if adding fails;
        /// ReformatWeight maps one weight string to another.
        /// </summary>
        void AddSample(string sample, System.Action errorAddingSampleCallback);
        string ReformatWeight(string weight);

        void MenuUpdated(System.Collections.Generic.List<DotsMenuComponent> components);
    }

    public interface IAddScannedItemActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// weight is a nullable double, so an entry with no weight passes null; scannedItemId and
        /// activationCode are optional and default to null.
        /// </summary>
        void Initialize(long orderId, com.mivalin.devices.api.SmartBarcode barcode, BarcodeEntryMethod entryMethod, int quantity, double? weight,
            System.Action<ActionHandlerOutcome> warningCallback, long? scannedItemId=null, string activationCode=null);
    }

    public interface IAdminLoginActionHandler : IActionHandlerBase
    {
        void initialize(string uuid, string password);
    }

    public interface IAdminNavigatior
    {
        void NavigateToInitialView();

        void NavigateAsOperator();

        void ExitAdmin();

        void NavigateToEditOrder();

        void ExitEditOrderMode();

        void NavigateToEditOwnBags();

        void ExitEditOwnBagsMode();
    }


    public interface IAdminOrderDetailsHandler
    {
        /// <summary>
        /// The executor delegate takes a handler, a bool and an outcome callback, and defaults to
        /// null when it is not supplied; GetOrderDetails likewise has an optional callback.
        /// </summary>
        void Initialize(System.Action<IActionHandlerBase, bool, System.Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);

        void GetOrderDetails(long orderId, System.Action<ActionHandlerOutcome> callback = null);

        void EnterEditMode();
    }

    public interface IAdminOrderDetailsTabsModelInspector
    {
        System.Collections.Generic.List<ScannedItem> ScannedItems { get; set; }

        System.Collections.Generic.List<AbstractInterventionResult> InterventionResults { get; set; }

        System.Collections.Generic.List<ScannedItem> SortedScannedItems { get; }

        /// <summary>
        /// SortedScannedItems has no setter; SortItems takes the sort kind as a
        /// ProductsFloatingSubmenuType.
        /// </summary>
        void SortItems(ProductsFloatingSubmenuType type);

        void Clear();
    }

    public interface IAdminOrderLookupActionHandler : IActionHandlerBase
    {
        void initialize(long orderId);
    }

    public interface IAdminOrderModelInspector
    {
        bool orderUpdated { get; }

        void NotifyOrderUpdated();
    }

    public interface IAdminOrderTabDotsMenuActionDelegate : IExecuteActionHandlerDelegate
    {
        void PushOrderToPos();
        void ShowOrderRecovery();
        void EditOrder();
    }

    public interface IAdminOrderTabDotsMenuDelegate : IDotsMenuDelegate
    {
        void Initialize(IAdminOrderTabDotsMenuActionDelegate actionDelegate);
    }

    /// <summary>
    /// The Obsolete attribute makes every use raise a compiler warning whose message names a
    /// replacement. The same holds for the two interfaces below and for IBecomeAdminActionHandler.
    /// </summary>
    [System.Obsolete("[3.16.0] IAppConfigurationActionHandler is deprecated, please use IMobileConfigurationActionHandler instead.")]
    public interface IAppConfigurationActionHandler : IActionHandlerBase
    {
        void initialize();
    }

    [System.Obsolete("[3.16.0] IAppConfigurationServiceAgent is deprecated, please use IMobileConfigurationServiceAgent instead")]
    public interface IAppConfigurationServiceAgent : global::MivaLin.ServiceAgent.IServiceAgentBase
    {
        void initialize(System.Action<SmartAppConfiguration> successCallback);
    }

    [System.Obsolete("[3.11.0] AppConfigurationV1 is deprecated, please use IAppConfigurationActionHandler instead.")]
    public interface IAppConfigurationV1ActionHandler : IActionHandlerBase
    {
        void initialize();
    }

    public interface IAppForeground
    {
        /// <summary>
        /// package is optional and falls back to a fixed default string when omitted.
        /// </summary>
        bool IsAppForeground(string package = "mivalin");
    }

    public interface IAppLoader
    {
        void Load();
    }

    public interface IAppUnloader
    {
        void Unload();
    }

    public interface IAppUpdater
    {
        void Update();
    }

    public interface IApplicationLifecycleManager : ISavedStateOwner
    {
        UnmutableAttributes GetUnmutableAttributes();

        ApplicationAttributes GetApplicationAttributes();

        string GetServerIp();

        void SetServerIp(string serverIp);

        int GetSelectedLanguage();

        void SetSelectedLanguage(int index);

        Device GetDevice();

        void SetDevice(Device device);

        AppUser GetAppUser();

        void SetAppUser(AppUser appUser);

        SmartAppConfiguration GetAppConfiguration();

        void SetAppConfiguration(SmartAppConfiguration appConfiguration);

        void ClearAppConfiguration();

        void Reset();
    }

    public interface IApproveEulaActionHandler : IActionHandlerBase
    {
        void initialize(string userId);
    }

    public interface IApproveInterventionActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, AbstractInterventionResult interventionResult);
    }

    public interface IAsyncLoader
    {
        /// <summary>
        /// Returns a Task of bool. responseStreamHandler receives a byte array and a flag, silent
        /// defaults to false, and cancelStreamHandler is optional with the same byte-array-and-bool
        /// shape.
        /// </summary>
        System.Threading.Tasks.Task<bool> GeneralAsyncLoad(BaseViewModel viewModel, global::MivaLin.ServiceAgent.HttpClientParameters parameters,
            System.Action<byte[], bool> responseStreamHandler, bool silent = false, System.Action<byte[], bool> cancelStreamHandler = null);
    }

    /// <summary>
    /// Shopper and admin credentials are kept apart. Each has a getter returning a string and an
    /// encrypt method taking one, while clear takes no argument.
    /// </summary>
    public interface IAuthenticationManager
    {
        string getShopperAuth();

        string getAdminAuth();

        void encryptShopperAuth(string auth);

        void encryptAdminAuth(string auth);

        void clear();
    }

    /// <summary>
    /// Holds the order's scanned shopping bags alongside the available bag types;
    /// getQuantityDifferences depends on isEditMode and returns a list of ScannedShoppingBag.
    /// </summary>
    public interface IBYOBModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        System.Collections.Generic.List<ScannedShoppingBag> ShoppingBags { get; set; }

        System.Collections.Generic.List<ShoppingBag> ShoppingBagTypes { get; set; }

        bool ItemsChanged { get; set; }

        void mergeShoppingBagTypesWithOrder();

        void addBag(ScannedShoppingBag bag);

        void removeBag(ScannedShoppingBag bag);

        void updateQuantity(ScannedShoppingBag bag, int quantity);

        System.Collections.Generic.List<ScannedShoppingBag> getQuantityDifferences(bool isEditMode);
    }

    public interface IBagsModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        System.Collections.Generic.List<ScannedItem> Bags { get; set; }

        int getBagIndex(ScannedItem currentScannedItemChange);

        void syncOrderWithBags();
    }

    /// <summary>
    /// Each getter returns the BarcodeType list for one scan context; getAllSupportedTypes returns
    /// a list of such lists, one level deeper.
    /// </summary>
    public interface IBarcodeTypes
    {
        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getAll();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getMemberCard();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getItems();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getCart();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getWave();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getPaymentTower();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getGiftCard();

        System.Collections.Generic.List<System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType>> getAllSupportedTypes();

        System.Collections.Generic.List<com.mivalin.devices.api.BarcodeType> getManagerApproval();
    }

    public interface IBaseCheckoutNavigator
    {
        void NavigateBack();
    }

    /// <summary>
    /// Lifecycle shared by the model inspectors: Initialize, an IsInitialized query and Clear, on
    /// top of ISavedStateOwner.
    /// </summary>
    public interface IBaseLifecycleModelInspector : ISavedStateOwner
    {
        void Initialize();

        bool IsInitialized();

        void Clear();
    }

    public interface IBasketCalculation
    {
        bool NeedsBasketCalculation();

        /// <summary>
        /// Execute takes the caller's handler runner (handler plus outcome callback, with no bool,
        /// unlike IDeleteScannedItem's), a completion action and an offline flag.
        /// finishedSuccessfully and showsPopup are read-only; ClickedOnCheckout and the delegate
        /// are settable.
        /// </summary>
        void Execute(System.Action<IActionHandlerBase, System.Action<ActionHandlerOutcome>> executeActionHandlerAsyncAction, System.Action completion, bool isOffline);

        void Cancel();

        bool ClickedOnCheckout { get; set; }

        bool finishedSuccessfully { get; }

        IBasketCalculationDelegate basketCalculationDelegate { get; set; }

        bool showsPopup { get; }
    }

    public interface IBasketCalculationDelegate
    {
        /// <summary>
        /// Both hooks receive the IBasketCalculation instance, so one delegate can serve several
        /// calculations and tell them apart.
        /// </summary>
        void onExecuteStart(IBasketCalculation basketCalculation);

        void onExecuteEnd(IBasketCalculation basketCalculation);

        void dispose();
    }

    [System.Obsolete("[3.16.0] This interface is obsolete- use IAdminLoginctionHandler instead")]
    public interface IBecomeAdminActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// isV4 defaults to true, so callers that pass only the user id and password get the true
        /// case.
        /// </summary>
        void Initialize(string appUserId, string adminPass, bool isV4 = true);
    }

    public interface IBluetoothDeviceChooserModelInspector
    {
        /// <summary>
        /// Every member is an ObservableProperty with a setter, so the wrapper object itself can be
        /// replaced. Devices nests an ObservableCollection inside one, which makes editing the list
        /// and swapping the whole list separate changes.
        /// </summary>
        Shared.MivaLin.ObservableProperty<string> Title { get; set; }

        Shared.MivaLin.ObservableProperty<string> Subtitle { get; set; }

        Shared.MivaLin.ObservableProperty<bool> IsBluetoothDisabled { get; set; }

        Shared.MivaLin.ObservableProperty<bool> IsScanning { get; set; }

        Shared.MivaLin.ObservableProperty<bool> ItemSelectionEnabed { get; set; }

        Shared.MivaLin.ObservableProperty<bool> ScanButtonVisible { get; set; }

        Shared.MivaLin.ObservableProperty<System.Collections.ObjectModel.ObservableCollection<com.mivalin.devices.scale.api.SmartBluetoothDevice>> Devices { get; set; }
    }

    public interface ICacher
    {
        /// <summary>
        /// A typed key-value store in which each Save method has a getter of the same type keyed by
        /// the same string.
        /// </summary>
        void SaveString(string key, string value);

        void SaveInt(string key, int value);

        void SaveBool(string key, bool value);

        void SaveLong(string key, long value);

        void SaveByteArray(string key, byte[] value);

        string GetString(string key);

        int GetInt(string key);

        bool GetBool(string key);

        long getLong(string key);

        byte[] GetByteArray(string key);

        void removeObjectForKey(string key);
    }

    public interface ICalculateWeightActionHandler : IActionHandlerBase
    {
        void Initialize();
    }

    public interface ICartTypesConfiguration
    {
        System.Collections.Generic.List<MivaLin.Model.CartType> SupportedCartTypes { get; set; }

        /// <summary>
        /// The overloads accept either a SmartOrder or a nullable CartType, so callers without an
        /// order can pass the cart type directly, including null.
        /// </summary>
        string[] getScanInstructionResourceCartType(SmartOrder activeOrder);

        string[] getScanInstructionResourceCartType(MivaLin.Model.CartType? cartType);

        string GetScanInstructionText(SmartOrder activeOrder, string key);

        string GetScanInstructionText(MivaLin.Model.CartType? cartType, string key);

        string ParseCartTypeText(string text);
    }

    public interface IChangePasswordActionHandler : IActionHandlerBase
    {
        void Inititialize(ChangePasswordRequest request);
    }

    public interface IChangeShoppingBagsActionHandler : IActionHandlerBase
    {
        void Initialize(System.Collections.Generic.List<ScannedShoppingBag> bags, long orderId);

        /// <summary>
        /// Two ways to set it up: a full list of bags, or a single barcode entry with a quantity;
        /// both take the order id last.
        /// </summary>
        void Initialize(BarcodeEntryParameters parameters, int qty, long orderId);
    }

    public interface IChargerListener
    {
        void Register();

        bool IsCharging();

        void ReleasedFinished();

        void EnterFinished();

        /// <summary>
        /// OnReleased and OnEntered are EventHandler properties, not events. Assigning with =
        /// replaces any handlers already attached, and invokeOnReleased and invokeOnEntered let
        /// outside code raise them.
        /// </summary>
        System.EventHandler OnReleased { get; set; }

        System.EventHandler OnEntered { get; set; }

        void invokeOnReleased();

        void invokeOnEntered();
    }

    public interface ICheckForUpdatesExecuter
    {
        /// <summary>
        /// Execute takes no arguments, so the update URL and callbacks come from Initialize. The
        /// completion action receives an int, a bool and two strings, and callback is optional.
        /// </summary>
        void Initialize(string updateUrl, System.Action<int, bool, string, string> updateCheckCompletedAction, System.Action<bool> callback = null);

        void Execute();
    }

    public interface IConfigurationFlag
    {
        /// <summary>
        /// LanguagesShort and CultureInfoList return arrays, CurrencySymbolOverrides returns a
        /// string-to-string map, and getEulaUrl takes the language as a string.
        /// </summary>
        string ServerIp();

        string UAT_IP();

        string QA_IP();

        string Dev_Ip();

        Language[] LanguagesShort();

        Currency[] CultureInfoList();

        bool supportsMultipleCurrencies();

        System.Collections.Generic.Dictionary<string, string> CurrencySymbolOverrides();

        string CountryCurrencyCode();

        bool shouldResizeDecimals();

        bool shouldShowErrorCode();

        bool shouldShowCustomerCardBarcode();

        bool showDepartmentRowPrefix();

        string getEulaUrl(string language);
    }

    public interface ICoreEarlySetup
    {
        void Initialize(UnmutableAttributes unmutableAttributes = null);
    }

    public interface ICustomerCardDataModelInspector
    {
        CustomerCardContract customerCardContract { get; set; }

        string customerCardContractJson { get; set; }

        string uuid { get; set; }

        void clear();
    }

    public interface ICustomerTransactionModelInspector : ITransactionModelInspectorBase
    {
        string GetScannedWaveBarcode();

        void SetScannedWaveBarcode(string barcode);

        void ClearScannedWaveBarcode();
    }

    public interface IDeleteBundleActionHandler : IActionHandlerBase
    {
        void Initialize(BundledScannedItem bundle, System.Action<ActionHandlerOutcome> callback);
    }

    public interface IDeleteDepartmentItemActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, System.Action<ActionHandlerOutcome> warningCallback);
    }

    public interface IDeleteScannedItem
    {
        /// <summary>
        /// Unlike most handler interfaces here, this one does not extend IActionHandlerBase. Its
        /// Initialize takes the executor delegate directly, along with deleteAll and showHud flags
        /// and a required callback.
        /// </summary>
        void Initialize(long orderId, ScannedItem scannedItem, BarcodeParameters barcodeParameters, bool deleteAll, bool showHud, System.Action<ActionHandlerOutcome> callback,
            System.Action<IActionHandlerBase, bool, System.Action<ActionHandlerOutcome>> executeActionHandlerAction);
    }

    public interface IDepartmentsModelInspector : IBaseLifecycleModelInspector
    {
        /// <summary>
        /// SaleableDepartments is the list SellByDepartmentViewHolder reads to fill its
        /// autocomplete.
        /// </summary>
        System.Collections.Generic.List<Department> SaleableDepartments { get; set; }
    }

    /// <summary>
    /// Both generic interfaces restrict TSerializable to ISerializable. Create returns a
    /// deserializable for a class name, and Deserialize reads its state from an IDeserializer.
    /// </summary>
    public interface IDeserializableCreator<TSerializable> where TSerializable : ISerializable
    {
        IDeserializable<TSerializable> Create(string className);
    }

    public interface IDeserializable<TSerializable> where TSerializable : ISerializable
    {
        void Deserialize(IDeserializer deserializer);
    }

}
