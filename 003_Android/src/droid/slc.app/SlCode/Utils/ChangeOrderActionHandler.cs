/*
 * Handles errors and warnings for order-changing actions: two error codes become the
 * OrderAlreadyInTill outcome instead of a base error report. An OrderSmartWarning carries an order
 * and a shopper. An Approve-level warning not yet confirmed asks the user first, and a
 * confirmation is remembered per warning code in AppManager attributes. Applying the warning calls
 * successCallback, which by default stores the shopper.
 */
using System;

namespace Shared
{
    public abstract class ChangeOrderActionHandler : ActionHandlerBase
    {
        protected ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        /// <summary>
        /// Optional; it receives the outcome, or ScanError on decline, after the user answers a
        /// warning prompt.
        /// </summary>
        protected Action<ActionHandlerOutcome> warningCallback;

        protected override void ReportError(SmartException smartException)
        {
            if (smartException.code == 902 ||
               smartException.code == 226)
            {
                outcome = ActionHandlerOutcome.OrderAlreadyInTill;
            }
            else
            {
                base.ReportError(smartException);
            }
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is OrderSmartWarning)
            {
                // The warning code as a string is the key, e.g. code 12 is stored under "12".
                var didShowedWarning = AppManager.instance.GetBoolFromAdditionalAttributes(smartWarning.code + "");
                var warning = smartWarning as OrderSmartWarning;
                var order = warning.smartOrder;
                var shopper = warning.shopper;

                // A warning already confirmed, or one below Approve level, is applied without a
                // prompt.
                if (!didShowedWarning && smartWarning.level == ExceptionLevel.Approve)
                {
                    SmartPopup.Instance.Confirm(smartWarning, null, (bool confirm) =>
                    {
                        if (confirm)
                        {
                            this.successCallback(order, shopper);
                            this.warningCallback?.Invoke(outcome);
                            AppManager.instance.AddObjectToAdditionalAttributes(smartWarning.code + "", true);
                        }
                        else
                        {
                            // Declining neither calls successCallback nor records the flag, so the
                            // prompt returns next time.
                            this.warningCallback?.Invoke(ActionHandlerOutcome.ScanError);
                        }
                    });
                }
                else
                    this.successCallback(order, shopper);
            }
            else
            {
                base.ReportWarning(smartWarning);
            }
        }

        protected virtual void successCallback(SmartOrder order, Shopper shopper)
        {
            this.transactionLifecycleManager.SetShopper(shopper);
        }
    }

    public class OrderSmartWarning : SmartWarning
    {
        public SmartOrder smartOrder { get; private set; }

        public Shopper shopper { get; private set; }

        public OrderSmartWarning(SmartWarning warning, SmartOrder smartOrder, Shopper shopper) : base(warning)
        {
            this.smartOrder = smartOrder;
            this.shopper = shopper;
        }
    }
}
