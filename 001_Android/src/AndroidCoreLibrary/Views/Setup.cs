using com.mivalin.android.payment.cashier;
using com.mivalin.android.Sampling;
using com.mivalin.android.Sampling.MobileScale;
using com.mivalin.devices.api;
using com.mivalin.devices.scale.api;
using com.mivalin.devices.standin;
using com.mivalin.payment.cashier.core;
using com.mivalin.Sampling.core;
using com.mivalin.Sampling.MobileScale.core;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Interfaces;
using System;

namespace com.mivalin.android.core
{
    public class Setup : BaseSetup
    {
        protected override Func<IScannerProvider> GetScannerProviderCreator()
        {
            return () => new ScannerProviderStandIn();
        }

        // Runs before App.Initialize(), so everything the App and the splash screen resolve is registered by then.
        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();

            SmartResolver.RegisterType<ISetupContract>(() => new SetupContract());
            SmartResolver.RegisterType<ISetupServiceAgent>(() => new SetupServiceAgent());
            SmartResolver.RegisterType<ISetupActionHandler>(() => new SetupActionHandler());

            registerDevices();
            registerServices();

            Initialize();

            // Order of the variant setups: each one only adds to or replaces what the ones before it registered.
            // 1. SamplingSetup: the sampling handlers and agents, with the plain (skip-options) sampling navigators.
            // 2. The scale setup of the configured scale: replaces ISamplingNavigator / ISamplingOptionsNavigator with
            //    the mobile-scale ones, as the early setups already chose the mobile-scale sampling core; run before
            //    it, SamplingSetup would put the plain navigators back.
            // 3. CashierAndroidSetup: after BaseSetup.Initialize(), whose AdminOrderTabDotsMenuDelegate it extends with
            //    re-posting to the till; it adds the post-order handler/agent and the payment top bar and replaces
            //    nothing that a shopper job uses.
            new SamplingSetup().Initialize();
            if (ConfigurationFlag.UsesWifiScale())
                new SamplingWifiScaleSetup().Initialize();
            else
                new SamplingBluetoothScaleSetup().Initialize();
            new CashierAndroidSetup().Initialize();
        }

        private void registerDevices()
        {
            SmartResolver.RegisterSingleton<IDeviceManager>(new DeviceManagerStandIn());
            SmartResolver.RegisterSingleton<IPowerManager>(new PowerManagerStandIn());
            SmartResolver.RegisterSingleton<IBluetoothManager>(new BluetoothManagerStandIn());
            SmartResolver.RegisterSingleton<IWifiDeviceManager>(new WifiDeviceManagerStandIn());
            SmartResolver.RegisterSingleton<IScannerChooser>(new ScannerChooserStandIn());
            SmartResolver.RegisterSingleton<IScannerModeManager>(new ScannerModeManagerStandIn());
            SmartResolver.RegisterType<ICheckForUpdatesExecuter>(() => new CheckForUpdatesExecuterStandIn());
        }

        private void registerServices()
        {
            SmartResolver.RegisterSingleton<ILogger>(new Logger());
            SmartResolver.RegisterSingleton<IViewLifeCycleObserver>(new ViewLifeCycleObserver());
            SmartResolver.RegisterType<ILocalizationUtil>(() => new LocalizationUtil());
            SmartResolver.RegisterSingleton<IDynamicLinkResolver>(new IntentDynamicLinkResolver());
            SmartResolver.RegisterSingleton<IPaymentOptionsManager>(new CashierPaymentOptionsManager());
            SmartResolver.RegisterType<IGetLinkedItemBarcodesActionHandler>(() => new GetLinkedItemBarcodesActionHandler());
            SmartResolver.RegisterType<IItemBarcoderUtil>(() => new DefaultItemBarcoderUtil());
            SmartResolver.RegisterType<ILanguageBehavior>(() => new LanguageBehavior());
            SmartResolver.RegisterSingleton<IImageURLResolver>(new ServerImageUrlResolver());
            SmartResolver.RegisterType<ISdkOrderValidateActionHandler>(() => new SdkOrderValidateActionHandler());
            SmartResolver.RegisterType<ISdkOrderValidateServiceAgnet>(() => new SdkOrderValidateServiceAgnet());
            SmartResolver.RegisterType<IOrderUnlockServiceAgent>(() => new OrderUnlockServiceAgent());
            SmartResolver.RegisterType<IManualAddSampleView>(() => new ManualAddSampleView());
            SmartResolver.RegisterType<IScaleAddSampleView>(() => new ScaleAddSampleView());
        }
    }
}
