/*
 * Runs the startup sequence: sign in, load configuration, look up any open order for the device,
 * then hand off to the localization utility's SignInCompleted. Each step runs an action handler
 * asynchronously and continues in that handler's callback. When a service answers ServiceNotFound
 * (or ServiceNotAcceptable for configuration), the next fallback handler is tried: sign-in falls
 * back to sign-in V3, and mobile configuration falls back to app configuration and then to app
 * configuration V1. The didSignIn and didGetConfig flags record success, and MoveForward continues
 * only when both are set. Every callback first checks the inherited didCancelToken flag; a pending
 * cancel consumes that outcome and clears the flag.
 */
namespace Shared
{
    using MvvmCross.Commands;
    using com.mivalin.devices.api;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Shared.MivaLin.Interfaces;
    using Android.Locations;

    public class SplashScreenViewModel : BaseViewModel
    {
        /// <summary>
        /// True only while the EULA popup is open; reloadIfNeeded reads it to decide whether to
        /// re-show the splash screen.
        /// </summary>
        private bool showingEula;
        /// <summary>
        /// Set only when a configuration step succeeds, and never cleared in this class.
        /// </summary>
        private bool didGetConfig;
        /// <summary>
        /// Set only when sign-in succeeds, and never cleared in this class. MoveForward requires
        /// both this flag and didGetConfig.
        /// </summary>
        private bool didSignIn;
        public IErrorModelInspector errorModelInspector { get; private set; }
        public IDeviceManager deviceManager { get; private set; }

        /// <summary>
        /// Resolves the error inspector and the device manager on every view start, then starts the
        /// heartbeat if it is supported.
        /// </summary>
        public override void OnViewStart()
        {
            base.OnViewStart();
            errorModelInspector = SmartResolver.GetInstance<IErrorModelInspector>();
            deviceManager = SmartResolver.GetInstance<IDeviceManager>();
            enableHeartbeatIfNeeded();
        }

        /// <summary>
        /// Builds a new command on every read of the property.
        /// </summary>
        public IMvxCommand GoSettings
        {
            get
            {
                return new MvxCommand(() => SmartNavigator.Instance.Navigate<SettingsViewModel>());
            }
        }

        /// <summary>
        /// Gathers the app version, the uuid, the device type and the MAC address. The MAC address
        /// is null when no device manager resolves. Clearing didCancelToken here keeps an earlier
        /// cancel from swallowing this attempt's outcome. The location may be null when no location
        /// manager is registered.
        /// </summary>
        public void signIn()
        {
            string uuid = getUuid();
            DeviceType deviceType = SmartResolver.GetInstance<IMobileDeviceProperties>().getDeviceType();
            string macAddress = SmartResolver.GetInstance<IDeviceManager>()?.macAddress;
            SignInData data = new SignInData(DeviceUtils.getAppVersion(), uuid, deviceType, macAddress);
            didCancelToken = false;

            Location location = SmartResolver.GetInstance<ILocationManager>()?.getLastLocation();
            executeSignInActionHandler(data, location);
        }

        public string getUuid()
        {
            return SmartResolver.GetInstance<IUuidManager>().getUuid();
        }

        private void executeSignInActionHandler(SignInData data, Location location)
        {
            // Configurations are cleared before every sign-in attempt, including the V3 fallback.
            AppConfiguration.Instance.CleanConfigurations();
            ISignInActionHandler signInHandler = SmartResolver.GetInstance<ISignInActionHandler>();
            signInHandler.Initialize(data, location);
            // A cancel raised during the call only resets the flag. ServiceNotFound retries with
            // the V3 handler using the same data but without the location. Every other outcome
            // goes to signInCallback.
            ExecuteActionHandlerAsync(signInHandler, true, (ActionHandlerOutcome outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                }
                else if(outcome == ActionHandlerOutcome.ServiceNotFound)
                {
                    executeSignInV3ActionHandler(data);
                }
                else
                {
                    signInCallback(outcome, data);
                }
            });
        }

        private void executeSignInV3ActionHandler(SignInData data)
        {
            AppConfiguration.Instance.CleanConfigurations();
            ISignInV3ActionHandler signInHandler = SmartResolver.GetInstance<ISignInV3ActionHandler>();
            signInHandler.Initialize(data);
            ExecuteActionHandlerAsync(signInHandler, true, (ActionHandlerOutcome outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                }
                else
                {
                    signInCallback(outcome, data);
                }
            });
        }

        /// <summary>
        /// Success records sign-in and fetches configuration. Offline offers a retry that reloads
        /// the splash screen. An incompatible EULA opens the EULA popup, and an out-of-date version
        /// offers an app update. Any other outcome ends the sequence silently.
        /// </summary>
        private void signInCallback(ActionHandlerOutcome outcome, SignInData data)
        {
            if (outcome == ActionHandlerOutcome.Success)
            {
                didSignIn = true;

                executeGetMobileConfigurationActionHandler();
            }
            else if (outcome == ActionHandlerOutcome.Offline)
            {
                showNetworkError((bool confirm) => {
                    if (confirm)
                        Reload();
                });
            }
            else if (outcome == ActionHandlerOutcome.IncompitbleEulaVersion)
            {
                // Set before the popup opens and cleared in its callback, whichever button the
                // user picks.
                showingEula = true;
                SmartPopup.Instance.ShowEula(true, UpdateEulaLanguageBtn,
                    (bool confirm) =>
                    {
                        if (confirm)
                        {
                            // Approving runs the EULA handler, whose success restarts the whole
                            // sign-in.
                            executeApproveEulaActionHandler(data.uuid);
                        }
                        showingEula = false;
                    });
            } else if (outcome == ActionHandlerOutcome.VersionOutOfDate)
            {
                // An approval-level popup with code 403. Only a confirm triggers the updater.
                SmartException popupException = new SmartException(403, ExceptionLevel.Approve);

                SmartPopup.Instance.Confirm(popupException, null,
                    (bool confirm) =>
                    {
                        TaskCompletionSource<bool> validateTaskConfirmation = new TaskCompletionSource<bool>();
                        validateTaskConfirmation.TrySetResult(confirm);

                        if (confirm)
                            SmartResolver.GetInstance<IAppUpdater>().Update();
                    });
            }
        }

        /// <summary>
        /// Builds the V3 approve handler directly rather than resolving it. Only Success leads
        /// anywhere, and it repeats signIn from the start.
        /// </summary>
        private void executeApproveEulaActionHandler(string uuid, Boolean oldEula = false)
        {
            ApproveEulaV3ActionHandler eulaActionHandler = new ApproveEulaV3ActionHandler();
            eulaActionHandler.initialize(uuid);
            ExecuteActionHandlerAsync(eulaActionHandler, true, (ActionHandlerOutcome outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                }
                else if (outcome == ActionHandlerOutcome.Success)
                {
                    signIn();
                }
            });
        }

        /// <summary>
        /// ServiceNotFound or ServiceNotAcceptable falls back to the app configuration handler.
        /// Every other outcome, failures included, goes to getAppConfigCallback.
        /// </summary>
        private void executeGetMobileConfigurationActionHandler()
        {
            IMobileConfigurationActionHandler mobileConfigurationActionHandler = SmartResolver.GetInstance<IMobileConfigurationActionHandler>();
            mobileConfigurationActionHandler.initialize(false);
            ExecuteActionHandlerAsync(mobileConfigurationActionHandler, true, (ActionHandlerOutcome outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                }
                else if (outcome == ActionHandlerOutcome.ServiceNotFound || outcome == ActionHandlerOutcome.ServiceNotAcceptable)
                {
                    executeGetAppConfigurationActionHandler();
                }
                else
                {
                    getAppConfigCallback(outcome);
                }
            });
        }

        /// <summary>
        /// Second configuration attempt; the same two outcomes fall back to the V1 handler.
        /// </summary>
        private void executeGetAppConfigurationActionHandler()
        {
            IAppConfigurationActionHandler appConfigurationActionHandler = SmartResolver.GetInstance<IAppConfigurationActionHandler>();
            appConfigurationActionHandler.initialize();
            ExecuteActionHandlerAsync(appConfigurationActionHandler, true, (ActionHandlerOutcome outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                }
                else if(outcome == ActionHandlerOutcome.ServiceNotFound || outcome == ActionHandlerOutcome.ServiceNotAcceptable)
                {
                    executeGetAppConfigurationV1ActionHandler();
                }
                else
                {
                    getAppConfigCallback(outcome);
                }
            });
        }

        /// <summary>
        /// Last fallback. Its outcome goes straight to getAppConfigCallback with no further retry.
        /// </summary>
        private void executeGetAppConfigurationV1ActionHandler()
        {
            IAppConfigurationV1ActionHandler appConfigurationV1ActionHandler = SmartResolver.GetInstance<IAppConfigurationV1ActionHandler>();
            appConfigurationV1ActionHandler.initialize();
            ExecuteActionHandlerAsync(appConfigurationV1ActionHandler, true, (ActionHandlerOutcome outcome) =>
            {
                if (didCancelToken)
                {
                    didCancelToken = false;
                }
                else
                {
                    getAppConfigCallback(outcome);
                }
            });
        }

        /// <summary>
        /// On Success it marks configuration done, connects pub/sub, then either skips the order
        /// lookup or runs it for this device's id. The skip flag is cleared before moving on, so it
        /// applies to one pass only. An Offline retry always restarts at app configuration,
        /// whichever configuration step failed. Other outcomes do nothing.
        /// </summary>
        private void getAppConfigCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.Success)
            {
                didGetConfig = true;
                connectPubSub();

                ApplicationAttributes attributes = GetApplicationAttributes();
                if (attributes.shouldSkipOrderLookup)
                {
                    attributes.shouldSkipOrderLookup = false;
                    MoveForward();
                }
                else
                    ExecuteOrderLookupActionHandler(DeviceUtils.getId().Value);
            }
            else if (outcome == ActionHandlerOutcome.Offline)
            {
                showNetworkError((bool confirm) => {
                    if (confirm)
                        executeGetAppConfigurationActionHandler();
                });
            }
        }

        /// <summary>
        /// Disconnects when the app configuration has no pub/sub section or no host; otherwise
        /// connects with the device uuid.
        /// </summary>
        private void connectPubSub()
        {
            if (GetAppConfiguration().pubSubConfiguration?.host == null)
                PubSubConnector.Instance.disconnect();
            else
                PubSubConnector.Instance.connect(DeviceUtils.getUuid());
        }

        private void ExecuteOrderLookupActionHandler(long deviceId)
        {
            ExecuteOrderlookupActionHandler(null, deviceId, true, orderLookupCallback, true);
        }

        /// <summary>
        /// A pending cancel is consumed here. Only OrderLookupComplete and OrderLookupNoOrder
        /// continue to MoveForward; any other outcome stops without further action.
        /// </summary>
        private void orderLookupCallback(ActionHandlerOutcome outcome)
        {
            if (didCancelToken)
            {
                didCancelToken = false;
                return;
            }

            if (outcome != ActionHandlerOutcome.OrderLookupComplete && outcome != ActionHandlerOutcome.OrderLookupNoOrder)
            {
                return;
            }

            MoveForward();
        }

        /// <summary>
        /// The charger listener is notified first, even when a cancel then stops the sequence. If
        /// either success flag is missing, sign-in restarts from the beginning.
        /// </summary>
        private void MoveForward()
        {
            SmartResolver.GetInstance<IChargerListener>()?.ReleasedFinished();

            if (didCancelToken)
            {
                SmartLogger.error(GetType(), $"does not move foreward, token cancelled");
                didCancelToken = false;
                return;
            }

            if (didGetConfig && didSignIn)
            {
                SmartLogger.info(GetType(), $"Sign in moving foreward - appUserId - {DeviceUtils.getId()}");
                // Passes this view model's ExecuteActionHandlerAsync as a delegate so
                // SignInCompleted can run handlers through it.
                SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(ExecuteActionHandlerAsync);
            }
            else
            {
                SmartLogger.error(GetType(), $"Did not sign in or did not got config, sign in again");
                signIn();
            }
        }

        /// <summary>
        /// Toggles between the first and last short languages. With list [a, b], a current language
        /// of a switches to b, and any other current language switches to a. The splash screen is
        /// then shown again.
        /// </summary>
        public void UpdateEulaLanguageBtn()
        {
            Language[] languages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
            LanguageUtils.SetLanguage(LanguageUtils.GetLanguage().code == languages.First().code ? languages.Last().code : languages.First().code);
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        protected virtual void Reload()
        {
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        /// <summary>
        /// Clears customer card data and requests cancellation of the running service. The splash
        /// screen is re-shown only if the EULA popup was open.
        /// </summary>
        public void reloadIfNeeded()
        {
            SmartResolver.GetInstance<ICustomerCardDataModelInspector>()?.clear();
            requestCancelService();

            if (showingEula)
            {
                SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
            }
        }

        /// <summary>
        /// Shows a try-again popup with a localized button text and passes the user's choice to the
        /// callback, if one was given.
        /// </summary>
        private void showNetworkError(Action<bool> callback)
        {
            SmartException pausedException = new NetworkTryAgainSmartException();
            pausedException.okText = LanguageUtils.LocalizedString("tryAgain");
            SmartPopup.Instance.Confirm(pausedException, null,
                (bool confirm) => {
                    callback?.Invoke(confirm);
                });
        }

        public void executeDataPatternActionHandler(SmartBarcode barcode)
        {
            // Runs the base data-pattern handling with this screen's completion.
            executeDataPatternActionHandler(barcode, dataPatternCompletion);
        }

        /// <summary>
        /// Only manager-approval barcodes are acted on; every other pattern is ignored here.
        /// </summary>
        private void dataPatternCompletion(SmartBarcode barcode, DataPatternType dataPattern)
        {
            if (dataPattern == DataPatternType.ManagerApproval)
            {
                handleManagerApprovalBarcode(barcode);
            }
        }

        /// <summary>
        /// Both conditions must hold: the unmutable attributes mark heartbeat as supported, and an
        /// initializer resolves.
        /// </summary>
        private void enableHeartbeatIfNeeded()
        {
            IHeartbeatInitializer heartbeatInitializer = SmartResolver.GetInstance<IHeartbeatInitializer>();
            if (GetUnmutableAttributes().isHeartbeatSupported && heartbeatInitializer != null)
            {
                heartbeatInitializer.start();
            }
        }
    }
}
