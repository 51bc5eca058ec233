/*
 * Fills SmartResolver with the Android implementations the app resolves later, as part of the
 * MvvmCross setup. RegisterSingleton stores one shared instance, while RegisterType stores a
 * factory lambda. Initialize also starts the default scanner and hooks ScannerInitialize, so the
 * scanner managers are registered once that scanner reports ready. It then lets the contract,
 * service-agent and action-handler setups register their own types, and finishes by logging
 * versions. Subclasses supply the scanner provider factory and may supply barcode types. Order
 * matters, because anything resolved inside Initialize must already be registered.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.API;
using com.mivalin.android.core.sdk.controls.manualBarcode;
using com.mivalin.android.core.sdk.Tools;
using com.mivalin.android.sdk.core;
using Java.Lang;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using Shared;
using Shared.MivaLin;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Navigator;
using Shared.MivaLin.Popups;
using Shared.MivaLin.Tools;
using Shared.MivaLin.Tools.Barcoder;
using Shared.MivaLin.Views;
using MivaLin.ServiceAgent;
using System;
using System.Collections.Generic;
using System.Reflection;
using Environment = System.Environment;

namespace com.mivalin.android.core
{
    public abstract class BaseSetup : MvxAndroidSetup<App>
    {
        /// <summary>
        /// The returned factory is both registered and invoked immediately below.
        /// </summary>
        protected abstract Func<IScannerProvider> GetScannerProviderCreator();

        public virtual void Initialize()
        {
            SmartResolver.RegisterSingleton<IImageExtension>(new ImageExtension());

            SmartResolver.RegisterSingleton<IMobileDeviceProperties>(new AndroidDeviceProperties());

            var scannerProviderCreator = GetScannerProviderCreator();
            SmartResolver.RegisterType(scannerProviderCreator);

            // The factory is called once here just to reach the default scanner; that provider
            // instance is not stored.
            var defaultProvider = scannerProviderCreator().provideDefault();

            // The handler is attached before Init, so it catches the initialize event even if Init
            // raises it right away.
            defaultProvider.addOnInitializeEvent(ScannerInitialize);
            // With the base getBarcodeTypes, which returns null, the ?. makes Init receive null
            // instead of a type list.
            defaultProvider.Init(getBarcodeTypes()?.getAllSupportedTypes());

            // This must stay ahead of logVersions, which resolves IVersionProvider.
            SmartResolver.RegisterType<IVersionProvider>(() => new AndroidVersionProvider());

            setProxy();

            SmartResolver.RegisterSingleton<IFontsProvider>(new FontsProvider());

            SmartResolver.RegisterType<ICradleNavigator>(() => new DefaultCradleNavigator());

            SmartResolver.RegisterSingleton<IBarcodeTypes>(new BarcodeTypesBase());

            SmartResolver.RegisterSingleton<IAppUpdater>(new AppUpdater());

            SmartResolver.RegisterType<IHttpMassegeHandlerProvider>(() => new AndroidHttpMassegeHandlerProvider());

            SmartResolver.RegisterType<INetworkExceptionResolver>(() => new AndroidNetworkExceptionResolver());

            SmartResolver.RegisterType<IUuidManager>(() => new AndroidUuidManager());

            // The authentication manager implementation is chosen by the device's SDK level
            // relative to Marshmallow.
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M))
                SmartResolver.RegisterType<IAuthenticationManager>(() => new AndroidAuthenticationManager());
            else
                SmartResolver.RegisterType<IAuthenticationManager>(() => new OldAndroidAuthenticationManager());

            SmartResolver.RegisterType<IPermissionManager>(() => new CameraPermissionManager());

            SmartPopup.Instance.Initialize(new SmartAlertDialog());

            SmartResolver.RegisterType<IAndroidSmartExceptionImageProvider>(() => new AndroidSmartExceptionImageProvider());

            SmartResolver.RegisterType<IManualBarcodeButton>(() => new ManualBarcodeButton());

            HUD.Instance.Initialize(new Hud());

            SmartResolver.RegisterSingleton<ITopActivity>(new TopActivity());

            SmartResolver.RegisterSingleton<IReleaseOrder>(new ReleaseOrder());

            SmartResolver.RegisterSingleton<IAppForeground>(new AppForeground());

            SmartResolver.RegisterSingleton<ITrustSSLCertificate>(new TrustSSLCertificate());

            SmartResolver.RegisterSingleton<ICacher>(new Cacher());

            SmartResolver.RegisterType<IOnAppConfigurationChanged>(() => new OnAppConfigurationChangedBase());

            SmartResolver.RegisterSingleton<ICartTypesConfiguration>(new DefaultCartTypesConfiguration());

            // Placeholder implementations are registered for the charger, location and app-unload
            // services.
            SmartResolver.RegisterSingleton<IChargerListener>(new DummyChargerListener());

            SmartResolver.RegisterSingleton<ILocationManager>(new DummyLocationManager());

            SmartResolver.RegisterSingleton<IWifiManager>(new WifiManager());

            SmartResolver.RegisterSingleton<IAppUnloader>(new DummyAppUnload());

            // These three setup objects are resolved and used without null checks, so they must
            // already be registered before Initialize runs.
            SmartResolver.GetInstance<ISetupContract>().Register();

            SmartResolver.GetInstance<ISetupServiceAgent>().Register();

            SmartResolver.GetInstance<ISetupActionHandler>().Register();

            SmartResolver.RegisterSingleton<ITopNavBarView>(new DefaultTopNavBar());

            SmartResolver.RegisterSingleton<IScanCartTopNavBar>(new ScanCartTopNavBar());

            SmartResolver.RegisterSingleton<IMainActivityTopNavBar>(new MainActivityTopNavBar());

            SmartResolver.RegisterSingleton<IEwpsViewTopNavBar>(new EwpsViewTopNavBar());

            SmartResolver.RegisterSingleton<IAdminOrderTabDotsMenuDelegate>(new AdminOrderTabDotsMenuDelegate());

            SmartResolver.RegisterType<IOrderFilterViewDataSource>(() => new OrderFilterViewDataSource());

            SmartResolver.RegisterType<IOrderScanExecuter>(() => new OrderScanExecuter());

            SmartResolver.RegisterSingleton<IWebBrowserDelegate>(new DefaultWebBrowserDelegate());

            SmartResolver.RegisterSingleton<IEulaWebBrowserDelegate>(new EulaWebBrowserDelegate());

            SmartResolver.RegisterSingleton<IScanCartViewNavigator>(new ScanCartViewNavigator());

            SmartResolver.RegisterSingleton<IMainViewNavigator>(new MainViewNavigator());

            SmartResolver.RegisterSingleton<IOnlineItemErrorNavigator>(new OnlineItemErrorNavigator());

            SmartResolver.RegisterSingleton<IKnownItemsNavigator>(new KnownItemsNavigator());

            SmartResolver.RegisterSingleton<IRateExperienceNavigator>(new RateExperienceNavigator());

            SmartResolver.RegisterSingleton<IBaseCheckoutNavigator>(new BaseCheckoutNavigator());

            SmartResolver.RegisterSingleton<IAdminNavigatior>(new AdminNavigatior());

            SmartResolver.RegisterSingleton<IPaidOrderNavigator>(new PaidOrderNavigator());

            SmartResolver.RegisterSingleton<IInvoiceNavigator>(new InvoiceNavigator());

            SmartResolver.RegisterType<ISmartActionModeCallback>(() => new SmartActionModeCallback());

            SmartResolver.RegisterSingleton<ISmartEdittextInputType>(new SmartEdittextInputType());

            SmartResolver.RegisterType<IResetOrderView>(() => new ResetOrderConfirmView());

            SmartResolver.RegisterType<IWifiPopupView>(() => new WifiPopupView());

            SmartResolver.RegisterType<IPaymentViewPullToRefresh>(() => new PaymentViewPullToRefreshEnabled());

            SmartResolver.RegisterType<IManagerApprovalBarcoder>(() => new ManagerApprovalBarcoder());

            SmartResolver.RegisterType<IOrderRecoveryBarcoder>(() => new OrderRecoveryBarcoder());

            SmartResolver.RegisterType<IItemBarcoder>(() => new ItemBarcoder());

            SmartResolver.RegisterType<IWaveBarcoder>(() => new Shared.MivaLin.Tools.Barcoder.Wave.WaveBarcoder());

            SmartResolver.RegisterType<IBarcodeDataPattern>(() => new BarcodeDataPattern());

            SmartResolver.RegisterSingleton<IOrderPaidPubSubHandler>(new OrderPaidPubSubHandler());
            SmartResolver.RegisterSingleton<IOverrideValidationPubSubHandler>(new OverrideValidationPubSubHandler());

            SmartResolver.RegisterSingleton<ISmartRabbitPubSub>(new SmartRabbitPubSub());

            // Registered under its concrete type, so callers resolve UploadFileExecuter itself.
            SmartResolver.RegisterSingleton<UploadFileExecuter>(new UploadFileExecuter());

            // Runs last, after IVersionProvider is available.
            logVersions();
        }

        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        /// <summary>
        /// Adds MainActivity's assembly to the base list so MvvmCross also finds the views defined
        /// in this library.
        /// </summary>
        public override IEnumerable<Assembly> GetViewAssemblies()
        {
            var assembyList = new List<Assembly>();
            assembyList.AddRange(base.GetViewAssemblies());
            assembyList.Add(typeof(MainActivity).GetTypeInfo().Assembly);
            return assembyList;
        }

        /// <summary>
        /// Returns the base view-model assemblies unchanged, copied into a new list.
        /// </summary>
        public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            var assembyList = new List<Assembly>();
            assembyList.AddRange(base.GetViewModelAssemblies());
            return assembyList;
        }

        /// <summary>
        /// Override point for the scanner's supported barcode types. Null means Init gets no list.
        /// </summary>
        protected virtual IBarcodeTypes getBarcodeTypes() { return null; }

        /// <summary>
        /// Runs when the default scanner finishes initializing, with that scanner as sender. One
        /// ScannerManager is registered under both interfaces so they resolve to the same object.
        /// The handler then detaches itself so a later initialize event does not replace it.
        /// </summary>
        private void ScannerInitialize(object sender, EventArgs e)
        {
            var scanner = sender as com.mivalin.devices.api.IScanner;
            var newScannerManager = new ScannerManager(scanner);

            SmartResolver.RegisterSingleton<IAndroidScannerManager>(newScannerManager);
            SmartResolver.RegisterSingleton<IScannerManager>(newScannerManager);

            scanner.removeOnInitializeEvent(ScannerInitialize);
        }

        private void setProxy()
        {
            // Trailing slashes are trimmed, so a host ending in "/" or "//" is passed without
            // them.
            string proxyHostServer = JavaSystem.GetProperty("http.proxyHost")?.TrimEnd('/');
            string proxyPort = JavaSystem.GetProperty("http.proxyPort");

            // Both host and port are required; if either is missing or empty, the HTTP client's
            // proxy setting is left untouched.
            if (string.IsNullOrEmpty(proxyHostServer) || string.IsNullOrEmpty(proxyPort))
            {
                return;
            }

            SmartHttpClient.Instance.setProxyEnabled(true, proxyHostServer, proxyPort);
        }

        protected virtual void registerExtentions()
        {
        }

        private void logVersions()
        {
            string appName = LanguageUtils.LocalizedString("app_name");
            string appVersion = SmartResolver.GetInstance<IVersionProvider>().provideCombined();
            // Formats the SDK level and the build codename joined by " - ".
            string androidVersion = string.Format("{0} - {1}", Android.OS.Build.VERSION.SdkInt, Android.OS.Build.VERSION.Codename);
            SmartLogger.info("Version", appName + " version " + appVersion + ". Android vesion - " + androidVersion);
        }
    }
}
