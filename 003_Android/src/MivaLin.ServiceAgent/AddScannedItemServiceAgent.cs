/*
 * Adds a scanned barcode to an order and returns the updated order and shopper. Initialize stores
 * the order id, barcode, entry method, quantity, optional weight and activation code, and fixes
 * the endpoint by the user's admin state at that moment. Execute converts the entry method and
 * barcode type to their request forms and posts a ScanItemRequest. The response becomes a
 * SmartOrder and Shopper for the callback, while warning code 118 carrying linked items is raised
 * as a LinkedItemSmartWarning.
 */
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.ServiceAgent;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
    public class AddScannedItemServiceAgent : ChangeOrderServiceAgentBase<AddScannedItemResponse>, IAddScannedItemServiceAgent
    {
        long orderId;
        SmartBarcode barcode;
        Shared.MivaLin.Model.BarcodeEntryMethod entryMethod;
        int quantity;
        string url;
        string activationCode;
        double? weight;
        LinkedItemConverter linkedItemConverter;

        /// <summary>
        /// weight may be null and activationCode defaults to null; both are passed into the request
        /// unchanged.
        /// </summary>
        public void Initialize(
            long orderId,
            SmartBarcode barcode,
            Shared.MivaLin.Model.BarcodeEntryMethod entryMethod,
            int quantity,
            double? weight,
            Action<SmartOrder, Shopper> callbackAction,
            string activationCode = null)
        {
            this.orderId = orderId;
            this.barcode = barcode;
            this.entryMethod = entryMethod;
            this.quantity = quantity;
            this.callbackAction = callbackAction;
            this.activationCode = activationCode;
            this.weight = weight;
            // The URL is chosen once here, so a change in admin state between Initialize and
            // Execute does not change the endpoint. getUrl is virtual, so a subclass can supply
            // another URL.
            this.url = getUrl();
            this.linkedItemConverter = new LinkedItemConverter();
        }

        protected virtual string getUrl()
        {
            IUserLifecycleManager userLifecycle = SmartResolver.GetInstance<IUserLifecycleManager>();
            IServiceUrlProvider serviceUrlProvider = SmartResolver.GetInstance<IServiceUrlProvider>();
            if (!userLifecycle.IsAdmin())
            {

                return serviceUrlProvider.GetAddItemToOrderFullURL();
            }

            return serviceUrlProvider.GetAddItemToOrderFullURLAdmin();
        }

        public async Task Execute()
        {
            var entryMethod = new BarcodeEntryMethodConverter().Convert(this.entryMethod);
            var bodyContent = new ScanItemRequest(
                                    this.orderId,
                                    this.barcode.Data,
                                    new BarcodeTypeConverter().Convert(this.barcode.BarcodeType),
                                    entryMethod,
                                    this.quantity,
                                    this.weight,
                                    this.activationCode);
            var requestParameters = new HttpClientParameters(this.url, bodyContent);
            await GeneralAsyncLoad(requestParameters,
                                    callback: this.successCallback);
        }

        private void successCallback(AddScannedItemResponse response)
        {
            var convertedSmartOrder = this.convertSmartOrder(response);
            var convertedShopper = this.convertShopper(response);
            this.callbackAction?.Invoke(convertedSmartOrder, convertedShopper);
        }

        protected override bool ReportWarning(SmartWarning smartWarning,
                                              Action<AddScannedItemResponse> successCallback,
                                              AddScannedItemResponse response)
        {
            // For example, warning 118 with two linked items throws a LinkedItemSmartWarning
            // holding both converted items. Warning 118 with a null or empty list, or any other
            // code, falls through to the base, which throws the plain SmartWarning.
            if (smartWarning.code == 118
                    && response.linkedItems != null
                    && response.linkedItems.Count > 0)
            {
                throw new LinkedItemSmartWarning(smartWarning, this.linkedItemConverter.Convert(response.linkedItems));
            }

            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}
