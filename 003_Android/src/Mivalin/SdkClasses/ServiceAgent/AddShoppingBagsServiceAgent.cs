/*
 * Adds shopping bags to an order and returns the updated order and shopper. Two Initialize
 * overloads prepare either a list of scanned bags or a single barcode entry with a quantity.
 * Execute converts the bag list into contracts only when none were prepared, builds a
 * ShoppingBagRequest with the order id and sends it through GeneralAsyncLoad. The reply is
 * converted with the helpers inherited from ChangeOrderServiceAgent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class AddShoppingBagsServiceAgent : ChangeOrderServiceAgent, IAddShoppingBagsServiceAgent, IServiceAgentBase
    {
        private List<ScannedShoppingBag> bags;
        private List<ShoppingBagTypeContract> bagsContract;
        private long orderId;
        public void Initialize(List<ScannedShoppingBag> bags, long orderId, Action<SmartOrder, Shopper> successCallback)
        {
            callbackAction = successCallback;
            this.bags = bags;
            this.orderId = orderId;
        }
        public async Task Execute()
        {
            // bagsContract is cached on the instance, and the list overload does not clear it, so
            // contracts built by an earlier Execute or by the barcode overload stay in use.
            if (bagsContract == null)
            {
                ShoppingBagConverter converter = new ShoppingBagConverter();
                bagsContract = converter.convert(bags);
            }
            ShoppingBagRequest request = new ShoppingBagRequest(bagsContract, orderId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(SmartResolver.GetInstance<IServiceUrlProvider>().GetAddShoppingBagsUrl(), request);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        public void Initialize(BarcodeEntryParameters entryParameters, int qty, long orderId, Action<SmartOrder, Shopper> successCallback)
        {
            // Sets orderId and the callback and leaves bags null; conversion in Execute is then
            // skipped because bagsContract is filled below.
            Initialize(null, orderId, successCallback);
            BarcodeEntryMethod barcodeEntryMethod = new BarcodeEntryMethod(entryParameters.action, BarcodeEntryReason.ORDER);
            Shared.MivaLin.Contracts.Model.BarcodeEntryMethodContract barcodeEntryMethodContract = 
                new BarcodeEntryMethodConverter().Convert(barcodeEntryMethod);
            ShoppingBagTypeContract shoppingBagTypeContract = new ShoppingBagTypeContract(null, qty, barcodeEntryMethodContract, entryParameters.barcode.Data);
            List<ShoppingBagTypeContract> bagsList = new List<ShoppingBagTypeContract>();
            bagsList.Add(shoppingBagTypeContract);
            bagsContract = bagsList;
        }

        private void callback(OrderResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }
    }
}
