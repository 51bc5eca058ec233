/*
 * Picks the next screen after sign-in or a cart scan from the order and shopper held by the shared
 * ITransactionLifecycleManager. SignInCompleted and DidScanCart both lead into
 * NavigateWithActiveOrder. It first lets LocalizetionHelper.moveForeward route by order status,
 * then falls back to cart scanning, the main screen, customer validation or a no-shopper alert.
 * Validation runs only when the caller passes an executor delegate. On success it re-enters
 * NavigateWithActiveOrder, and an EULA-version outcome leads to approval and a retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
    public class LocalizationUtil : ILocalizationUtil
    {
        /// <summary>
        /// The helper resolves its ITransactionLifecycleManager in a field initializer, so the
        /// manager is fetched once per LocalizationUtil instance.
        /// </summary>
        private readonly LocalizetionHelper helper = new LocalizetionHelper();

        public void SignInCompleted(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            if (helper.hasCarts())
            {
                if (helper.hasShopper())
                {
                    NavigateWithActiveOrder(executeActionHandlerAsync: executeActionHandlerAsync);
                }
                else if (executeActionHandlerAsync != null)
                {
                    executeValidateCustomerActionHandler(DeviceUtils.getUuid(), executeActionHandlerAsync);
                }
                else
                {
                    // With no delegate and no shopper this ends in the NoShopperSmartException
                    // alert: moveForeward returns false, carts exist, and no delegate is passed
                    // on.
                    NavigateWithActiveOrder();
                }
            }
            else
            {
                // Reached when there is no order or the order's cart list is empty.
                SmartNavigator.Instance.Navigate<ScanCartViewModel>();
            }
        }

        /// <summary>
        /// Validates only when a delegate is given and there is no non-anonymous shopper. Otherwise
        /// the delegate is passed along so routing can still validate later.
        /// </summary>
        public void DidScanCart(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            if (executeActionHandlerAsync != null && !helper.hasShopper())
            {
                executeValidateCustomerActionHandler(DeviceUtils.getUuid(), executeActionHandlerAsync);
            }
            else
            {
                NavigateWithActiveOrder(executeActionHandlerAsync: executeActionHandlerAsync);
            }
        }

        /// <summary>
        /// Checks run in priority order. moveForeward goes first because it may navigate itself,
        /// and shouldDelayScanner only reaches the main screen.
        /// </summary>
        public void NavigateWithActiveOrder(bool shouldDelayScanner = false, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            if (helper.moveForeward())
            {
                // moveForeward has already navigated or handed off to payment options, so nothing
                // more happens here.
                return;
            } 
            else if (!helper.hasCarts())
            {
                SmartNavigator.Instance.Navigate<ScanCartViewModel>();
            } 
            else if (helper.hasShopper())
            {
                helper.goToMainViewModel(shouldDelayScanner);
            }else if(executeActionHandlerAsync != null)
            {               
                executeValidateCustomerActionHandler(DeviceUtils.getUuid(), executeActionHandlerAsync);
            }
            else
            {
                SmartPopup.Instance.Alert(new NoShopperSmartException());
            }
        }

        /// <summary>
        /// Callers pass the device UUID as customerId. The inspector may resolve to null, hence the
        /// ?. calls, and its stored card contract JSON is sent with the request.
        /// </summary>
        private void executeValidateCustomerActionHandler(string customerId, Action<IActionHandlerBase,bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync)
        {
            ICustomerCardDataModelInspector modelInspector = SmartResolver.GetInstance<ICustomerCardDataModelInspector>();
            IValidateCustomerActionHandler validateCustomerActionHandler = SmartResolver.GetInstance<IValidateCustomerActionHandler>();
            validateCustomerActionHandler.Initialize(customerId, DeviceUtils.getId().Value, modelInspector?.customerCardContractJson);
            executeActionHandlerAsync.Invoke(validateCustomerActionHandler, true, (outcome) =>
            {
                if(outcome == ActionHandlerOutcome.IncompitbleEulaVersion)
                {
                    // On approval the whole validation is retried with the same id and delegate.
                    // This repeats until the outcome is no longer the EULA one or the user
                    // declines.
                    new ApproveEulaExecuter().Execute(customerId, executeActionHandlerAsync, (confirm) =>
                    {
                        if (confirm)
                        {
                            executeValidateCustomerActionHandler(customerId, executeActionHandlerAsync);
                        }
                        else
                        {
                            modelInspector?.clear();
                            SmartResolver.GetInstance<IScannerManager>().Resume(false);
                        }
                    });
                }
                else
                {
                    // Card data is cleared for every outcome other than the EULA case, before
                    // branching.
                    modelInspector?.clear();
                    if (outcome == ActionHandlerOutcome.Success)
                    {
                        // No delegate is passed here, so a still-missing shopper ends in the alert
                        // rather than another validation round.
                        NavigateWithActiveOrder();
                    }
                    else
                    {
                        // Any failure outcome resumes the scanner with false instead of
                        // navigating.
                        SmartResolver.GetInstance<IScannerManager>().Resume(false);
                    }
                }
            });
        }
    }

    public class LocalizetionHelper
    {
        /// <summary>
        /// Public and resolved at construction; every query in this class reads order and shopper
        /// state through it.
        /// </summary>
        public ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public bool hasOrder()
        {
            return transactionLifecycleManager.GetSmartOrder() != null;
        }

        public bool hasCarts()
        {
            // hasOrder guards the second GetSmartOrder call, and an empty carts list also yields
            // false.
            return hasOrder() && transactionLifecycleManager.GetSmartOrder().carts.Count > 0;
        }

        public bool hasShopper()
        {
            var shopper = transactionLifecycleManager.GetShopper();
            // An anonymous shopper counts the same as no shopper.
            return shopper != null && !shopper.isAnonymous;
        }

        public void goToMainViewModel(bool shouldDelayScanner)
        {
            var dictionary = new Dictionary<string, string>();
            // The flag travels as text, "True" or "False", in the navigation parameters.
            dictionary.Add("shouldDelayScanner", shouldDelayScanner.ToString());
            SmartNavigator.Instance.Navigate<MainViewModel>(dictionary);
        }


        /// <summary>
        /// Returns true only when it navigated or handed off to payment options; false tells the
        /// caller to keep routing. It needs both an order and a non-anonymous shopper.
        /// </summary>
        public bool moveForeward()
        {
            if (!hasOrder() || !hasShopper())
            {
                return false;
            }

            SmartOrder order = transactionLifecycleManager.GetSmartOrder();
            if (order.status == OrderStatus.Released || order.status == OrderStatus.Cancelled)
            {
                // Released or Cancelled orders reset the lifecycle manager, and the caller's later
                // checks then run against that reset state.
                transactionLifecycleManager.Reset();
                return false;
            }

            if (order.status == OrderStatus.Validated && order.interventionResults != null)
            {
                // For example, a result with triggered=true, approvalRequired=true and
                // approved=false counts. Such results take precedence over split bill and payment.
                IEnumerable<AbstractInterventionResult> unApprovedInterventions = order.interventionResults.Where(ir => !ir.approved && ir.triggered && ir.approvalRequired);
                if (unApprovedInterventions.Any())
                {
                    SmartNavigator.Instance.Navigate<UnApprovedInterventionsViewModel>();
                    return true;
                }
            }

            if(order.status == OrderStatus.Validated && transactionLifecycleManager.SplitBill)
            {
                SmartNavigator.Instance.Navigate<SplitBillViewModel>();
                return true;
            }


            // Statuses other than these three, after the earlier checks, return false.
            if (order.status == OrderStatus.Locked || order.status == OrderStatus.Pending || order.status == OrderStatus.Validated)
            {                
                SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
                return true;
            }

            return false;
        }
    }
}
