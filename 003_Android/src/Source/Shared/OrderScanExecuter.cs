/*
 * Asks the user to confirm before acting on a scanned barcode. On confirmation it routes the
 * barcode either to a recovery action, parsed as a numeric order id, or to a scan action, as raw
 * text. Both actions receive this executer so they can call back into it. Declining resumes the
 * scanner instead. navigate hands the caller's action-handler runner to the localization utility.
 */
using System;
using static System.StringComparison;

using MivaLin.ServiceAgent;
using com.mivalin.devices.api;

namespace Shared
{
    public class OrderScanExecuter : IOrderScanExecuter
    {
        public virtual void execute(SmartBarcode barcode, bool isRecovery, Action<long, IOrderScanExecuter> orderRecoveryAction, Action<string, IOrderScanExecuter> orderScanAction)
        {
			var okText = LanguageUtils.LocalizedString("okBtnUserRecovery");
            SmartException smartException = new UserOrderRecoveryConfirmSmartException();            
            smartException.okText = okText;

            // Nothing runs until the popup's callback fires. Either action may be null, in which
            // case a confirmed choice does nothing.
            SmartPopup.Instance.Confirm(smartException, null, (bool confirm) => {
                if (confirm)
                {
                    if (isRecovery)
                    {
                        long orderId;
                        long.TryParse(barcode.Data, out orderId);                        
                        orderRecoveryAction?.Invoke(orderId, this);
                    }
                    else
                    {
                        orderScanAction?.Invoke(barcode.Data, this);
                    }
                }
                else
                {
                    // Resuming the scanner on decline lets the user scan again without leaving the
                    // screen.
                    var scannerManager = SmartResolver.GetInstance<IScannerManager>();
                    scannerManager.Resume(true);
                    return;
                }

            });
        }

        public virtual void navigate(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync)
        {
            SmartResolver.GetInstance<ILocalizationUtil>().NavigateWithActiveOrder(false, executeActionHandlerAsync);
        }
    }
}
