/*
 * Decides what happens after an action handler finishes, based on its outcome. For Unauthorized it
 * refreshes the token and then re-runs the action. For OrderNotExist it tries to resynchronise the
 * active order and re-runs on success, with a guard that ends repeated attempts. Any other outcome
 * goes straight to completion. lastOutcome and lastOutcomeTimes persist across checkOutcome calls
 * to count consecutive OrderNotExist results.
 */
using System;
using Android.Content;

namespace Shared.MivaLin
{
    public class ActionSystemOutcomeHandler
    {

        /// <summary>
        /// When the consecutive OrderNotExist count reaches this, retrying stops and an alert is
        /// shown instead.
        /// </summary>
        private readonly int maxOutcomeTimes = 5;

        private ActionHandlerExecuter actionHandlerExecuter;

        private ActionHandlerOutcome? lastOutcome;

        private int lastOutcomeTimes;

        public void checkOutcome(ActionHandlerOutcome outcome, bool showHud, Action<ActionHandlerOutcome> completion, Action reExecute)
        {
            switch (outcome)
            {
                case ActionHandlerOutcome.Unauthorized:
                    // Completion is not called on this path; the action is re-run once a token is
                    // obtained.
                    handleUnautohorized(showHud, reExecute);
                    break;
                case ActionHandlerOutcome.OrderNotExist:
                    handleOrderNotExist(outcome, completion, reExecute);
                    break;
                default:
                    completion?.Invoke(outcome);
                    break;
            }
            // Recorded after handling, so any other outcome breaks an OrderNotExist streak and the
            // next one starts again at 0.
            lastOutcome = outcome;
        }

        private void handleUnautohorized(bool showHud, Action reExecute)
        {
            refreshToken(() =>
            {
                reExecute?.Invoke();
            }, showHud);
        }

        private void handleOrderNotExist(ActionHandlerOutcome outcome, Action<ActionHandlerOutcome> completion, Action reExecute)
        {
            // The first OrderNotExist after another outcome, or after none, sets the count to 0,
            // and each one after it adds 1. The sixth in a row reaches 5 and trips the guard.
            if (outcome == lastOutcome)
            {
                lastOutcomeTimes++;
            } else
            {
                lastOutcome = outcome;
                lastOutcomeTimes = 0;
            }

            if (lastOutcomeTimes >= maxOutcomeTimes)
            {
                SystemIsDeadSmartException exception = new SystemIsDeadSmartException();
                // Completion is not called here; dismissing the alert resets the count and calls
                // ShowSplashScreen.
                SmartPopup.Instance.Alert(exception, null, () => {
                    lastOutcomeTimes = 0;
                    SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
                });
                return;
            }

            // Admins skip the order sync and receive the outcome directly.
            if (isAdmin())
            {
                completion?.Invoke(outcome);
                return;
            }

            SmartOrder activeOrder = GetSmartOrder();

            if (activeOrder == null)
            {
                completion?.Invoke(outcome);
                return;
            }

            // A successful sync re-runs the original action; any other sync result reports the
            // original OrderNotExist outcome, not the sync outcome.
            ExecuteOrderSyncActionHandler(activeOrder, (ActionHandlerOutcome syncOutcome) =>
            {
                if (syncOutcome == ActionHandlerOutcome.Success)
                {
                    reExecute?.Invoke();
                }
                else
                {
                    completion?.Invoke(outcome);
                }
            });
        }

        private async void ExecuteActionHandlerAsyncInternal(IActionHandlerBase actionHandler, bool showHud = true, Action<ActionHandlerOutcome> completion = null)
        {
            if (showHud)
            {
                // Shown with empty text and hidden again in the completion wrapper.
                HUD.Instance.Show("");
            }

            bool log = await getActionHandlerExecuter().ExecuteAsync(actionHandler, (ActionHandlerOutcome outcome) =>
            {
                HUD.Instance.Hide();
                completion?.Invoke(outcome);
            });

            // A false result from the executer also hides the HUD here.
            if (log == false)
            {
                HUD.Instance.Hide();
            }
        }

        private void refreshToken(Action callback, bool showHud)
        {
            // The device UUID is the username for both admin and non-admin token requests.
            String username = DeviceUtils.getUuid();

            if (isAdmin())
            {
                SmartPopup.Instance.PromptPassword(LanguageUtils.LocalizedString("enterPassword"), new AdminTokenExpiredSmartException(), (bool cofirm, string text) =>
                {
                    // If the password prompt is cancelled, no token is requested and the callback
                    // never runs, so the action is not re-executed.
                    if (cofirm)
                    {
                        new GetTokenExecuter().execute(callback, showHud, username, text);
                    }
                });
            }
            else
            {
                // Non-admin users also send the device UUID as the PIN.
                String pinCode = username;
                new GetTokenExecuter().execute(callback, showHud, username, pinCode);
            }
        }

        private void ExecuteOrderSyncActionHandler(SmartOrder smartOrder, Action<ActionHandlerOutcome> callback)
        {
            IOrderSyncActionHandler orderSyncActionHandler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
            // The same callback goes to the sync handler and also serves as the completion of its
            // execution.
            orderSyncActionHandler.Initialize(smartOrder, GetShopper(), GetDevice(), callback);

            ExecuteActionHandlerAsyncInternal(orderSyncActionHandler, true, callback);
        }

        private SmartOrder GetSmartOrder()
        {
            return SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
        }

        private Shopper GetShopper()
        {
            return SmartResolver.GetInstance<ITransactionLifecycleManager>().GetShopper();
        }

        private Device GetDevice()
        {
            return SmartResolver.GetInstance<IApplicationLifecycleManager>().GetDevice();
        }

        private bool isAdmin()
        {
            return SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin();
        }

        private ActionHandlerExecuter getActionHandlerExecuter()
        {
            // Created on first use and reused for later sync executions.
            if (actionHandlerExecuter == null)
            {
                actionHandlerExecuter = new ActionHandlerExecuter();
            }
            return actionHandlerExecuter;
        }
    }
}
