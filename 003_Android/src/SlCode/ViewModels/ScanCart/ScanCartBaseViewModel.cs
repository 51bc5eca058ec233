using System;
using com.mivalin.devices.api;

#if __ANDROID__
using Android.App;
using Android.Content;
#else
#endif

namespace Shared
{
    public abstract class ScanCartBaseViewModel : MenuViewModel
    {
        private IScannerManager scannerManager;
        protected bool isEditMode;

        public string[] cartTypeKey { get; private set; }

        protected abstract void executeCartAction(SmartBarcode barcode);

        protected abstract void navigate();

        public abstract string getInstructionDrawableName();

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            cartTypeKey = SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType(GetSmartOrder());
            isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            scannerManager = SmartResolver.GetInstance<IScannerManager>();
            RaisePropertyChanged(() => cartTypeKey);
        }

        public void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            scannerManager.Pause();

            if (parameters.barcode.BarcodeType == BarcodeType.DataMatrix)
            {
                if (GetSmartOrder() == null)
                {
                    askExcecuteOrderRecovery(parameters.barcode, true);
                }
                else
                {
                    var exception = new OrderLiveSmartException();
                    SmartPopup.Instance.Alert(exception);
                    resumeScanner();
                }

                return;
            }

            executeDataPatternActionHandler(parameters.barcode, this.dataPatternCompletion);
        }

        private void dataPatternCompletion(SmartBarcode barcode, DataPatternType dataPattern)
        {
            switch (dataPattern)
            {
                case DataPatternType.Cart:
                    executeCartAction(barcode);
                    break;
                case DataPatternType.Order:
                    if (GetSmartOrder() == null)
                    {
                        askExcecuteOrderRecovery(barcode, false);
                    }
                    else
                    {
                        var exception = new OrderLiveSmartException();
                        SmartPopup.Instance.Alert(exception);
                        resumeScanner();
                    }
                    break;
                case DataPatternType.ManagerApproval:
                    handleManagerApprovalBarcode(barcode);
                    break;
                default:
                    executeCartAction(barcode);
                    break;
            }
        }

        protected void didScanCart(SmartBarcode barcode, ScanCartAction action)
        {
            iScanCartActionHandler actionHandler = SmartResolver.GetInstance<iScanCartActionHandler>();
            actionHandler.Initialize(barcode, action, scanCartCallback);
            ExecuteActionHandlerAsync(actionHandler, true, scanCartCallback);
        }

        protected virtual void scanCartCallback(ActionHandlerOutcome outcome)
        {
            switch (outcome)
            {
                case ActionHandlerOutcome.CartScannedSuccessfully:
                    navigate();
                    break;
                case ActionHandlerOutcome.ScanError:
                    this.executeReleaseOrderActionHandler(() =>
                    {
                        resumeScanner();
                    }, () =>
                    {
                        resumeScanner();
                    });
                    break;
                case ActionHandlerOutcome.CartAlreadyScanned:
                    SmartPopup.Instance.Alert(new SmartException(208));
                    cartAlreadyScanned();
                    resumeScanner();
                    break;
                case ActionHandlerOutcome.AdminServiceInactive:
                    bool overlayDisplay = (bool)AppManager.instance.GetObjectFromAdditionalAttributes(203.ToString());
                    if (!overlayDisplay)
                    {
                        SmartPopup.Instance.Alert(new SmartWarning(203));
                    }
                    break;
                default:
                    resumeScanner();
                    break;
            }
        }

        protected void resumeScanner()
        {
            scannerManager.Resume(true);
        }

        private void askExcecuteOrderRecovery(SmartBarcode barcode, bool isRecovery)
        {
            SmartResolver.GetInstance<IOrderScanExecuter>().execute(barcode, isRecovery, executeOrderRecoveryActionHandler, executeOrderScanActionHandler);
        }

        [Obsolete("[3.14.0] - Should use executeOrderScanActionHandler instead")]
        private void executeOrderRecoveryActionHandler(long orderId, IOrderScanExecuter executer)
        {
            IOrderRecoveryActionHandler actionHandler = SmartResolver.GetInstance<IOrderRecoveryActionHandler>();
            actionHandler.Initialize(orderId, DeviceUtils.getId().Value);
            ExecuteActionHandlerAsync(actionHandler, true, (ActionHandlerOutcome outcome) => { orderRecoveryCallback(outcome, executer); });
        }

        private void executeOrderScanActionHandler(string barcode, IOrderScanExecuter executer)
        {
            IOrderScanActionHandler actionHandler = SmartResolver.GetInstance<IOrderScanActionHandler>();
            actionHandler.Initialize(barcode, DeviceUtils.getId().Value);
            ExecuteActionHandlerAsync(actionHandler, true, (ActionHandlerOutcome outcome) => { orderRecoveryCallback(outcome, executer); });
        }

        private void orderRecoveryCallback(ActionHandlerOutcome outcome, IOrderScanExecuter executer)
        {
            if (outcome == ActionHandlerOutcome.OrderNotExist)
            {
                SmartException exception = new SmartException(202);
                SmartPopup.Instance.Alert(exception);
            }

            if (outcome != ActionHandlerOutcome.Success || GetSmartOrder() == null)
            {
                resumeScanner();
            }
            else
            {
                if (executer != null)
                {
                    executer.navigate((IActionHandlerBase actionHandler, bool showHud, Action<ActionHandlerOutcome> callback) => { ExecuteActionHandlerAsync(actionHandler, showHud, callback); });
                }
            }
        }

        protected virtual void cartAlreadyScanned() { }
    }
}
