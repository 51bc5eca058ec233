/*
 * Runs customer validation as an action handler. Initialize must come first, storing the ids,
 * optional card contract JSON and optional error callback. ExecuteAsync resolves the service
 * agent, passes it those values plus successCallback, and awaits the base run. It then returns the
 * outcome field that the callbacks set during the run. Some error codes are turned into outcomes
 * instead of being reported.
 */
using MivaLin.ServiceAgent;
using System;
using System.Threading.Tasks;

namespace Shared
{
    public class ValidateCustomerActionHandler : ChangeOrderActionHandler, IValidateCustomerActionHandler
    {
        private string customerId;
        long deviceId;
        string existingCustomerCardContract;
        private Action<SmartException> errorCallback;
        /// <summary>
        /// When errorCallback is supplied, it replaces base handling for network errors and for
        /// service errors not mapped in ReportError.
        /// </summary>
        public void Initialize(string customerId, long deviceId, string existingCustomerCardContract = null, Action<SmartException> errorCallback = null)
        {
            this.customerId = customerId;
            this.deviceId = deviceId;
            this.existingCustomerCardContract = existingCustomerCardContract;
            this.errorCallback = errorCallback;

        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IValidateCustomerServiceAgent validateCustomerServiceAgent = SmartResolver.GetInstance<IValidateCustomerServiceAgent>();
            validateCustomerServiceAgent.Initialize(customerId, deviceId, existingCustomerCardContract, successCallback);
            await ExecuteAsync(validateCustomerServiceAgent);
            return outcome;
        }


        /// <summary>
        /// Storing the order in the lifecycle manager lets the caller's NavigateWithActiveOrder
        /// route on it right after a Success outcome.
        /// </summary>
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            if (errorCallback != null)
            {
                errorCallback(smartException);
            }
            else
            {
                base.handleNetworkException(smartException);
            }
           
        }
        protected override void ReportError(SmartException smartException)
        {
            // SERVICE_NOT_FOUND is checked first. Codes 410 and 80001 become outcomes and never
            // reach errorCallback: 410 makes LocalizationUtil run EULA approval and retry, and
            // 80001 counts as Success.
            if (smartException.code == (int)SmartException.ErrorCode.SERVICE_NOT_FOUND)
            {
                ReportServiceNotFound();
            }
            else if(smartException.code == 410)
            {
                outcome = ActionHandlerOutcome.IncompitbleEulaVersion;
            }
            else if (smartException.code == 80001)
            {
                outcome = ActionHandlerOutcome.Success;
            }
            else if (errorCallback != null)
            {
                errorCallback(smartException);
            }
            else
            {
                base.ReportError(smartException);
            }
        }
    }
}
