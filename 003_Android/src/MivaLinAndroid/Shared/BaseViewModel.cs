/*
 * Base MvvmCross view model that runs server work through one static action-handler executer,
 * shared by every instance, and reports the outcomes to subclasses. Each user action follows the
 * same path: an action handler is resolved and initialised, then run with a HUD, and its outcome
 * goes to the shared outcome handler and then to a completion callback that may chain the next
 * handler. Order lookup falls back from the current handler to the V1 handler and then triggers a
 * basket calculation. Admin sign-in chains a password prompt, sign-in handlers that fall back step
 * by step, a token fetch, store activities and navigation. Server warnings arrive as UTF-8 JSON
 * and are shown as popups, and their level decides whether the response handler runs.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Text;
using System.Linq;
using com.mivalin.devices.api;
using Shared.MivaLin.Tools;
using MivaLin.ServiceAgent;

namespace Shared
{
    using System.Collections.Generic;
    using System.Threading;
    using static Shared.ExceptionLevel;
    using Shared.MivaLin;

    public class BaseViewModel : MvxViewModel
    {

        private static readonly string LAST_OPERATION_OFFLINE_ATTR = "lastOperationOffline";
        /// <summary>
        /// Token sources that requestCancelService and ReturnToSplash cancel; it may be null, and
        /// both callers check for that.
        /// </summary>
        public List<CancellationTokenSource> cancelSrcs { get; set; }
        /// <summary>
        /// Set by cancelToken once any source has been cancelled; nothing in this class clears it
        /// again.
        /// </summary>
        protected bool didCancelToken = false;

        /// <summary>
        /// These managers are resolved once, when the instance is constructed, and the Get*
        /// accessors below return data from these cached instances.
        /// </summary>
        private IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        private IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (value == _isLoading) return;
                _isLoading = value;
            }
        }


        /// <summary>
        /// Static, so every view model shares one executer; BaseReportError and
        /// requestCancelService act on that shared state.
        /// </summary>
        private static readonly ActionHandlerExecuter actionHandlerExecuter = new ActionHandlerExecuter();

        public int SecondsForTimeoutException = 15; 

        /// <summary>
        /// Reads and writes the same backing field as IsLoading.
        /// </summary>
        public bool IsLoadingByException
        {
            get => _isLoading;
            set
            {
                if (value == _isLoading) return;
                _isLoading = value;
                this.IsLoading = value;
            }
        }

        /// <summary>
        /// Static and shared by all view models; WriteViewModelAttributes and
        /// ReadViewModelAttributes save and restore it.
        /// </summary>
        public static bool lastOperationOffline = false;

        /// <summary>
        /// The MvvmCross hooks are sealed and only call base, so subclasses hook into the view
        /// lifecycle through the OnView* virtuals below.
        /// </summary>
        public sealed override void Start() { base.Start(); }

        public virtual void OnViewCreate() 
        { SmartLogger.info(GetType().Name, "ViewModelLifecycle - OnViewCreate"); }

        public virtual void OnViewStart() 
        { SmartLogger.info(GetType().Name, "ViewModelLifecycle - OnViewStart"); }

        public virtual void OnViewResume() 
        { SmartLogger.info(GetType().Name, "ViewModelLifecycle - OnViewResume"); }

        public virtual void OnViewPause() 
        { SmartLogger.info(GetType().Name, "ViewModelLifecycle - OnViewPause"); }

        public virtual void OnViewStop() 
        { SmartLogger.info(GetType().Name, "ViewModelLifecycle - OnViewStop"); }

        public virtual void OnViewDestroy() 
        { SmartLogger.info(GetType().Name, "ViewModelLifecycle - OnViewDestroy"); }

        public sealed override void ViewAppeared() { base.ViewAppeared(); }
        public sealed override void ViewAppearing() { base.ViewAppearing(); }
        public sealed override void ViewCreated() { base.ViewCreated(); }
        public sealed override void ViewDestroy(bool viewFinishing = true) { base.ViewDestroy(viewFinishing); }
        public sealed override void ViewDisappeared() { base.ViewDisappeared(); }
        public sealed override void ViewDisappearing() { base.ViewDisappearing(); }


        /// <summary>
        /// Saves the static offline flag under a fixed key so that ReadViewModelAttributes can
        /// restore it later.
        /// </summary>
        public virtual void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            viewModelAttributesMediator.PutBoolean(LAST_OPERATION_OFFLINE_ATTR, lastOperationOffline);
        }

        /// <summary>
        /// A missing key restores false.
        /// </summary>
        public virtual void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            lastOperationOffline = viewModelAttributesMediator.GetBoolean(LAST_OPERATION_OFFLINE_ATTR, false);
        }

        /// <summary>
        /// Clears the shared executer's in-process flag before the error reaches the subclass, so a
        /// later handler run is not treated as still busy; the url, obj, handler and silent
        /// arguments are not used here.
        /// </summary>
        public virtual void BaseReportError(SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
			if (actionHandlerExecuter != null) {
				actionHandlerExecuter.isInProcess = false;	
			}

            ReportError(exception);
        }

        /// <summary>
        /// Follows the InnerException chain down to its end; for A wrapping B wrapping C it returns
        /// C, and an exception with no inner exception returns itself.
        /// </summary>
        protected Exception getInnerException(Exception exception)
        {
            if (exception.InnerException == null)
                return exception;

            return getInnerException(exception.InnerException);
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to present errors.
        /// </summary>
        public virtual void ReportError(SmartException exception)
        {
        }

        /// <summary>
        /// Wraps url and obj in HttpClientParameters and hands this view model to the resolved
        /// loader, which then calls back into it; the result is the loader's success flag.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GeneralAsyncLoad(string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false, Action<byte[], bool> errorStreamHandler = null)
        {
            IAsyncLoader asyncLoader = SmartResolver.GetInstance<IAsyncLoader>();
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, obj);
            bool isSuccess = await asyncLoader.GeneralAsyncLoad(this, httpClientParameters, responseStreamHandler, silent, errorStreamHandler);
            return isSuccess;
        }

        /// <summary>
        /// The logging doubles as the check: any exception, such as GetSmartOrder() returning null
        /// so that .id throws, counts as no active user, shows the splash screen and returns false.
        /// </summary>
        protected bool CheckAppUserIsActive(string viewModel)
        {
            try
            {
                SmartLogger.info(this.GetType(), ": AppUser id- " + DeviceUtils.getId());
                SmartLogger.info(this.GetType(), ": ActiveOrder id- " + GetSmartOrder().id);
                return true;
            } catch {
                SmartLogger.error(this.GetType(), "App user in is null" + "\n" + "Going to splash screen");
                SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
                return false;
            }
		}

		/// <summary>
		/// Cancels every registered token, then passes cancelToken to the shared executer so that
		/// it can cancel its own sources the same way.
		/// </summary>
		protected void requestCancelService(){
			if (cancelSrcs != null) {
				cancelSrcs.ForEach(cancelToken);
			}

			actionHandlerExecuter.requestCancel(cancelToken);
		}

		public void cancelToken(CancellationTokenSource s) {
			s.Cancel();
			didCancelToken = true;
		}

		/// <summary>
		/// The body is decoded as UTF-8 JSON into BaseResponse and wrapped in a SmartException; the
		/// result comes from ReportWarning.
		/// </summary>
		public bool BaseReportWarning(Action<byte[], bool> responseStreamHandler,
		                              Action<byte[], bool> errorStreamHandler,
                                      byte[] byteContent, bool silent)
        {
            var content = Encoding.UTF8.GetString(byteContent);
            var smartException = DeserializeSmartExceptionFromHeaderResponse(content);
            
            return ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

        /// <summary>
        /// Returns false for Error and Approve, and true for Warning, Info and any level not
        /// listed. For Warning and Info the response handler runs only after the alert's callback
        /// fires, so a true result does not mean the handler has already run. For Approve,
        /// confirming runs the response handler and declining runs the error handler.
        /// </summary>
        protected virtual bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            switch(smartException.level)
            {
                case ExceptionLevel.Error:
                    SmartPopup.Instance.Alert(smartException, null, null, null);
                    return false;
                case ExceptionLevel.Warning:
                case ExceptionLevel.Info:
                    SmartPopup.Instance.Alert(smartException, null, ()=>
                    {
                        responseStreamHandler?.Invoke(byteContent, silent);
                        // Records the warning code in the app's additional attributes, keyed by
                        // the code's string form.
                        AppManager.instance.AddObjectToAdditionalAttributes(smartException.code.ToString() ?? "", true);
                    }, null);
                    break;
                case ExceptionLevel.Approve:
                    SmartPopup.Instance.Confirm(smartException, null, (confirm)=>
                    {
                        if (confirm)
                        {
                            // There is no null check here, unlike the Warning/Info branch, so a
                            // confirm with a null responseStreamHandler throws.
                            responseStreamHandler(byteContent, silent);
                            AppManager.instance.AddObjectToAdditionalAttributes(smartException.code.ToString() ?? "", true);
                        }
                        else
                        {
                            errorStreamHandler?.Invoke(byteContent, silent);
                        }
                    });
                    return false;
            }
            return true;
        }

        private SmartException DeserializeSmartExceptionFromHeaderResponse(string content)
        {
            BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(content);

            return new SmartException(baseResponse);
        }

        /// <summary>
        /// Iterates over a copy of the list, so cancellation callbacks that change cancelSrcs do
        /// not break the loop. The splash view model only cancels its tokens and does not navigate
        /// to release.
        /// </summary>
        public void ReturnToSplash(object sender, EventArgs e)
        {
            SmartLogger.info(this.GetType(), "Mivalin - ReturnToSplash");
            if (cancelSrcs != null)
            {
                foreach (var c in cancelSrcs.ToArray())
                {
                    cancelToken(c);
                }
            }

            if (this is SplashScreenViewModel)
                return;

            SmartResolver.GetInstance<IReleaseOrder>().goToRelease();
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and completion is the only way to
        /// learn the outcome. If ExecuteAsync returns false, only the HUD is hidden, and IsLoading
        /// stays true. The retry lambda passed to checkOutcome re-runs this same method with the
        /// same handler and arguments.
        /// </summary>
        protected async void ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud = true, Action<ActionHandlerOutcome> completion = null) {
            IsLoading = true;
            if (showHud) {
                HUD.Instance.Show("");
            }
            if(await actionHandlerExecuter.ExecuteAsync(actionHandler, outcome =>
                {
                    IsLoading = false;
                    HUD.Instance.Hide();
                    actionSystemOutcomeHandler.checkOutcome(outcome, showHud, completion, ()=>{
                        ExecuteActionHandlerAsync(actionHandler, showHud, completion);
                    });
                })) { }
            else
            {
                HUD.Instance.Hide();
            }
        }

        /// <summary>
        /// Same flow as ExecuteActionHandlerAsync, without the HUD or IsLoading; showHud is passed
        /// to the outcome handler as false, and a retry re-enters this silent method.
        /// </summary>
        protected async void SilentExecuteActionHandlerAsync(IActionHandlerBase actionHandler, Action<ActionHandlerOutcome> completion = null)
        {
            await actionHandlerExecuter.SilentExecuteAsync(actionHandler, outcome =>
            {
                actionSystemOutcomeHandler.checkOutcome(outcome, false, completion, ()=>{
                    SilentExecuteActionHandlerAsync(actionHandler, completion);
                });
            });
        }

        /// <summary>
        /// Runs a new token executer each time; callback is invoked by that executer.
        /// </summary>
        private void getAdminToken(Action callback, bool showHud, string username, string password)
        {
            GetTokenExecuter getTokenCommandHandler = new GetTokenExecuter();
            getTokenCommandHandler.execute(callback, showHud, username, password);
        }

        /// <summary>
        /// Looks up by order id only and turns off the basket calculation. The outcome is dropped
        /// and callback runs for every outcome, but a ServiceNotFound still goes to the V1 lookup
        /// first.
        /// </summary>
        public void ExecuteOrderlookupForOrderRefresh(SmartOrder order, Action callback ,bool showHud=false) {
            ExecuteOrderlookupActionHandler(order.id, null, showHud, outcome => {
				callback();
            }, false);
        }

		/// <summary>
		/// Looks up by device id, with no HUD and with the default basket calculation.
		/// </summary>
		public void ExecuteOrderlookupActionHandler(Action callback) {
            ExecuteOrderlookupActionHandler(null, DeviceUtils.getId(), false, outcome => {
                callback();
            });
        }

		/// <summary>
		/// On ServiceNotFound the V1 handler is tried and callback is not called here. Any other
		/// outcome calls callback first, and a basket calculation follows only on
		/// OrderLookupComplete when executeBasketCalculation is true.
		/// </summary>
		public void ExecuteOrderlookupActionHandler(long? orderId, long? deviceId, bool showHud, Action<ActionHandlerOutcome> callback, bool executeBasketCalculation = true) {
            var actionHandler = SmartResolver.GetInstance<IOrderLookupActionHandler>();
            actionHandler.Initialize(orderId, deviceId);
            ExecuteActionHandlerAsync(actionHandler, showHud, outcome => {
                if(outcome == ActionHandlerOutcome.ServiceNotFound) {
                    ExecuteOrderLookupV1ActionHandler(orderId, deviceId, showHud, callback);
                } else {
                    callback(outcome);
                    if (executeBasketCalculation && outcome == ActionHandlerOutcome.OrderLookupComplete )
                    {
                        executeBasketCalculationActionHandler();
                    }
                }
            });
        }

		/// <summary>
		/// Here the basket calculation runs on OrderLookupComplete whatever
		/// executeBasketCalculation was in the caller.
		/// </summary>
		private void ExecuteOrderLookupV1ActionHandler(long? orderId, long? deviceId, bool showHud, Action<ActionHandlerOutcome> callback) {
            var actionHandler = SmartResolver.GetInstance<IOrderLookupV1ActionHandler>();
            actionHandler.Initialize(orderId, deviceId);
            ExecuteActionHandlerAsync(actionHandler, showHud, outcome => {
                callback(outcome);
                if(outcome == ActionHandlerOutcome.OrderLookupComplete) {
                    executeBasketCalculationActionHandler();
                }
            });
        }

        /// <summary>
        /// Runs only when the resolved calculation exists and reports that it is needed; it runs
        /// silently, through SilentExecuteActionHandlerAsync.
        /// </summary>
        protected virtual void executeBasketCalculationActionHandler() {
            var basketCalculation = SmartResolver.GetInstance<IBasketCalculation>();

            if (basketCalculation == null || !basketCalculation.NeedsBasketCalculation())
            {
                return;
            }
            
            basketCalculation.ClickedOnCheckout = false;
            basketCalculation.Execute(SilentExecuteActionHandlerAsync, null, false);
        }

		/// <summary>
		/// The handler may report a pattern through the initialize callback. If it has not done so
		/// by the time the outcome arrives, the pattern is computed locally from the barcode, so
		/// completion always gets a value.
		/// </summary>
		protected void executeDataPatternActionHandler(SmartBarcode barcode, Action<SmartBarcode, DataPatternType> completion) {
            var actionHandler = SmartResolver.GetInstance<IRecognizeDataPatternActionHandler>();
            DataPatternType? dataPattern = null;
            actionHandler.initialize(barcode.Data, dataPatternType => {
                dataPattern = dataPatternType;
            });
            ExecuteActionHandlerAsync(actionHandler, showHud: true, outcome => {
                if(dataPattern == null)
                {
                    IBarcodeDataPattern barcodeDataPattern = SmartResolver.GetInstance<IBarcodeDataPattern>();
                    dataPattern = barcodeDataPattern.GetDataPattern(barcode);
                }
                completion?.Invoke(barcode, dataPattern.Value);
            });
        }

        /// <summary>
        /// The scanner is resumed for every outcome, and the app is unloaded only on Success.
        /// </summary>
        protected void handleManagerApprovalBarcode(SmartBarcode barcode)
        {
            var actionHandler = SmartResolver.GetInstance<IManagerApprovalCheckActionHandler>();
            actionHandler.initialize(barcode);
            ExecuteActionHandlerAsync(actionHandler, showHud: true, outcome => {
                SmartResolver.GetInstance<IScannerManager>().Resume(false);
                if(outcome == ActionHandlerOutcome.Success) {
                    SmartResolver.GetInstance<IAppUnloader>().Unload();
                }
            });
        }

        public void PromptAdminLogin()
        {
                SmartPopup.Instance.PromptPassword(LanguageUtils.LocalizedString("enterPassword"), new AdminEnterPasswordSmartException(),
                                                   AdminPromptResult);
        }

        /// <summary>
        /// A cancelled prompt does nothing. After sign-in, admins and supervisors go through store
        /// activities first, while other users go straight to admin navigation.
        /// </summary>
        void AdminPromptResult(bool confirm, string text)
        {
            if (confirm)
            {
                ExecuteAdminSignInActionHandler(text, true, true, isV4 =>
                {
                    var userManager = GetUserLifecycleManager();
                    if (userManager.IsAdmin() || userManager.IsSupervisor())
                    {
                        ExcecuteGetStoreActivetiesCommandHandler(isV4);
                    }
                    else
                    {
                        NavigateToAdmin();
                    }
                });
            }
        }

        /// <summary>
        /// On ServiceNotFound the call retries with the flags shifted: (true, true) uses the
        /// admin-login handler; then (true, false) uses become-admin with isV4 true; then (false,
        /// false) uses become-admin with isV4 false; a ServiceNotFound there ends the chain. The
        /// credential errors re-prompt with AdminPromptResult, so a user can loop until cancelling.
        /// AdminServiceInactive and unlisted outcomes do nothing.
        /// </summary>
        private void ExecuteAdminSignInActionHandler(string pass, bool isV4, bool isV5, Action<bool> completion)
        {
            Action<ActionHandlerOutcome> actionCompletion = (outcome) =>
            {
                switch (outcome)
                {
                    case ActionHandlerOutcome.AdminSignInComplete:
                        getAdminToken(() =>
                        {
                            // Admin auth is switched on only after the token callback fires,
                            // before completion continues the flow.
                            SmartHttpClient.Instance.setUseAdminAuth(true);
                            completion?.Invoke(isV4);
                        }, true, DeviceUtils.getUuid(), pass);
                        break;
                    case ActionHandlerOutcome.ServiceNotFound:
                        if (isV4 || isV5)
                            ExecuteAdminSignInActionHandler(pass, isV5, false, completion);
                        break;
                    case ActionHandlerOutcome.AdminNotExist :
                        SmartPopup.Instance.PromptPassword(LanguageUtils.LocalizedString("enterPassword"), new AdminWrongPasswordSmartException(), AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminHasExprired :
                        SmartPopup.Instance.PromptPassword(LanguageUtils.LocalizedString("enterPassword"), new AdminExpiredSmartException(), AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminDisabled :
                        SmartPopup.Instance.PromptPassword(LanguageUtils.LocalizedString("enterPassword"), new AdminDisabledSmartExcpetion(), AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminNotAuthorized :
                        SmartPopup.Instance.PromptPassword(LanguageUtils.LocalizedString("enterPassword"), new AdminNotAuthorizedSmartException(), AdminPromptResult);
                        break;
                    case ActionHandlerOutcome.AdminServiceInactive :
                    break;
                }
            };
            if (isV5)
            {
                var actionHandler = SmartResolver.GetInstance<IAdminLoginActionHandler>();
                actionHandler.initialize(DeviceUtils.getUuid(), pass);
                ExecuteActionHandlerAsync(actionHandler, showHud: true, actionCompletion);
            }
            else
            {
                var actionHandler = SmartResolver.GetInstance<IBecomeAdminActionHandler>();
                actionHandler.Initialize(DeviceUtils.getUuid(), pass, isV4);
                ExecuteActionHandlerAsync(actionHandler, showHud: true, actionCompletion);
            }
        }

        /// <summary>
        /// GetOpertorId() must have a value here, because .Value on an empty nullable throws.
        /// </summary>
        private void ExcecuteGetStoreActivetiesCommandHandler(bool isV4)
        {
            IGetStoreActivetiesActionHandler actionHandler = SmartResolver.GetInstance<IGetStoreActivetiesActionHandler>();
            IUserLifecycleManager appUserManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            actionHandler.Initialize(appUserManager.GetOpertorId().Value, false, isV4);
            ExecuteActionHandlerAsync(actionHandler, true, getStoreActivitiesComplete);
        }

        /// <summary>
        /// Single-store and multi-store results disable the store refetch and open admin. Any other
        /// outcome undoes the admin auth switch and clears the current user.
        /// </summary>
        private void getStoreActivitiesComplete(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.GetStoreActivitySingleStore || outcome == ActionHandlerOutcome.GetStoreActivityMultiStore)
            {
                SmartResolver.GetInstance<IStoreActivityModelInspector>().shouldInvokeGetStores = false;
                NavigateToAdmin();

            }
            else
            {
                SmartHttpClient.Instance.setUseAdminAuth(false);

                GetUserLifecycleManager().SwitchUser(null);
            }
        }

        private void NavigateToAdmin()
        {
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
        }

        public IUserLifecycleManager GetUserLifecycleManager()
        {
            return userLifecycleManager;
        }

        public SmartOrder GetSmartOrder()
        {
            return transactionLifecycleManager.GetSmartOrder();
        }

        public Shopper GetShopper()
        {
            return transactionLifecycleManager.GetShopper();
        }

        public Device GetDevice()
        {
            return applicationLifecycleManager.GetDevice();
        }

        public SmartAppConfiguration GetAppConfiguration()
        {
            return applicationLifecycleManager.GetAppConfiguration();
        }

        public UnmutableAttributes GetUnmutableAttributes()
        {
            return applicationLifecycleManager.GetUnmutableAttributes();
        }

        public ApplicationAttributes GetApplicationAttributes()
        {
            return applicationLifecycleManager.GetApplicationAttributes();
        }

        /// <summary>
        /// A null configuration or a null general section yields false.
        /// </summary>
        public bool shouldRemoveCheckDigitAfterScan()
        {
            return GetAppConfiguration()?.generalConfiguration?.shouldRemoveCheckDigit ?? false;
        }

        /// <summary>
        /// An instance field, initialised at construction, that receives every outcome from the two
        /// Execute methods together with their retry lambdas.
        /// </summary>
        private Shared.MivaLin.ActionSystemOutcomeHandler actionSystemOutcomeHandler = new Shared.MivaLin.ActionSystemOutcomeHandler();

    }
}
