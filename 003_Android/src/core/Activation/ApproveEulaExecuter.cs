/*
 * Shows the EULA popup and, if the user confirms, runs the EULA-approval action handler through
 * the executor the caller supplies, then reports true to the completion handler. Declining reports
 * false straight away. After a confirmation, completionHandler is reached only when the approval
 * outcome is Success.
 */
using System;
using System.Linq;


namespace Shared
{
    public class ApproveEulaExecuter
    {
        public void Execute(string customerId, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync, Action<bool> completionHandler)
        {
            
            // UpdateEulaLanguageBtn is handed to the popup as a callback, so the popup can switch
            // the language while it is open.
            SmartPopup.Instance.ShowEula(true, UpdateEulaLanguageBtn, confirm =>
            {
                if (confirm)
                {
                    executeApproveEulaActionHandler(customerId, executeActionHandlerAsync, () =>
                    {
                        completionHandler(true);
                    });
                }
                else
                {
                    completionHandler(false);
                }
            });
        }

        private void executeApproveEulaActionHandler(string customerId, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync, Action successCallback)
        {
            // A new handler is resolved and initialized with the customer ID on each call, before
            // the executor runs it.
            IApproveEulaActionHandler approveEulaActionHandler = SmartResolver.GetInstance<IApproveEulaActionHandler>();
            approveEulaActionHandler.initialize(customerId);

            executeActionHandlerAsync.Invoke(approveEulaActionHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    successCallback();
                }
            });
        }

        /// <summary>
        /// Flips the language between the first and last short languages. With the list [A, B],
        /// current A switches to B, and any other current language switches to A.
        /// </summary>
        private void UpdateEulaLanguageBtn()
        {
            Language[] shortLanguages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
            LanguageUtils.SetLanguage(LanguageUtils.GetLanguage().code != shortLanguages.First().code ? shortLanguages.First().code : shortLanguages.Last().code);
        }
    }

   
}
