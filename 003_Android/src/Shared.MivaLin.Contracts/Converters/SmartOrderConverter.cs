/*
 * Converts orders between SmartOrderContract and the SmartOrder model. The contract-to-model path
 * gathers each field through a helper converter held by the instance and accepts item error
 * contracts separately. The model-to-contract path also takes a Shopper and a Device. It splits
 * items into plain scanned items and bundles through ScannedItemsConverter before building the
 * contract. Both directions share the helper instances created in the constructor.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SmartOrderConverter
    {
        private StoreConverter storeConverter;
        private CartConverter cartConverter;
        private ScannedItemsConverter scannedItemsConverter;
        private ItemErrorConverter itemErrorConverter;
        private OrderStatusConverter orderStatusConverter;
        private PriceReductionRewardConverter rewardConverter;
        private ValidationConverter validationConverter;
        private InterventionResultConverter interventionResultConverter;
        private ShoppingBagConverter shoppingBagConverter;

        public SmartOrderConverter()
        {
            storeConverter = new StoreConverter();
            cartConverter = new CartConverter();
            scannedItemsConverter = new ScannedItemsConverter();
            itemErrorConverter = new ItemErrorConverter();
            orderStatusConverter = new OrderStatusConverter();
            // Created with null for its ScannedItemsConverter argument. The one in
            // OnlineScannedItemConverter receives the caller's instance instead.
            rewardConverter = new PriceReductionRewardConverter(null);
            validationConverter = new ValidationConverter();
            interventionResultConverter = new InterventionResultConverter();
            shoppingBagConverter = new ShoppingBagConverter();
        }

        public List<SmartOrder> Convert(List<SmartOrderContract> smartOrderContracts)
        {
            // A null list gives null; null orders are dropped.
            if (smartOrderContracts == null)
            {
                return null;
            }

            List<SmartOrder> smartOrders = new List<SmartOrder>();
            foreach (var smartOrderContract in smartOrderContracts)
            {
                // Orders converted from a list get null for their item errors, since the list
                // overload has no error contracts to pass.
                SmartOrder smartOrder = Convert(smartOrderContract, null);
                if (smartOrder != null)
                {
                    smartOrders.Add(smartOrder);
                }
            }

            return smartOrders;
        }

        /// <summary>
        /// itemErrorsContracts is supplied apart from the order contract and converted alongside
        /// it; it is not read from smartOrderContract.
        /// </summary>
        public SmartOrder Convert(SmartOrderContract smartOrderContract, List<ItemErrorContract> itemErrorsContracts)
        {
            if (smartOrderContract == null)
            {
                return null;
            }

            var id = smartOrderContract.id;
            var externalOrderId = smartOrderContract.externalOrderId;
            var memberId = smartOrderContract.memberId;
            var store = storeConverter.Convert(smartOrderContract.store);
            var carts = cartConverter.Convert(smartOrderContract.carts);
            // A null items list is replaced with an empty one so the items converter always gets a
            // list; the contract's bundles are passed along with it as they are.
            var items = scannedItemsConverter.Convert(smartOrderContract.items ?? new List<ScannedItemContract>(), smartOrderContract.bundles);
            var itemErrors = itemErrorConverter.Convert(itemErrorsContracts);
            var totalPrice = smartOrderContract.totalPrice;
            var totalGross = smartOrderContract.totalGrossPrice;
            var totalDiscount = smartOrderContract.totalDiscount;
            var totalItems = smartOrderContract.totalItems;
            var status = orderStatusConverter.Convert(smartOrderContract.status);
            var checkoutTime = smartOrderContract.checkoutTime;
            // The null-conditional passes a null reliability when the contract has no score, so
            // the model always gets a Score object, never null.
            var score = new Score(smartOrderContract.score?.reliability);
            var rewards = rewardConverter.Convert(smartOrderContract.rewards);
            var validation = validationConverter.Convert(smartOrderContract.validation);
            var interventionResults = interventionResultConverter.Convert(smartOrderContract.interventionResults);
            var shoppingBags = shoppingBagConverter.convert(smartOrderContract.scannedShoppingBags); 

            return new SmartOrder(id, externalOrderId, memberId, store, carts, items, itemErrors, totalPrice,
                totalGross, totalDiscount, totalItems, status, checkoutTime, score, rewards, validation,
                interventionResults, shoppingBags);
        }

        /// <summary>
        /// shopper and device are not read from SmartOrder, so the caller supplies them for the
        /// outgoing contract.
        /// </summary>
        public SmartOrderContract Convert(SmartOrder smartOrder, Shopper shopper, Device device)
        {
            if (smartOrder == null)
            {
                return null;
            }

            // Runs first because its result supplies both the contract's items and its bundles
            // list; a null items list is treated as empty.
            var bundleContainer = scannedItemsConverter.Convert(smartOrder.items ?? new List<ScannedItem>());
            
            var id = smartOrder.id;
            var externalOrderId = smartOrder.externalOrderId;
            var memberId = smartOrder.memberId;
            // The shopper and device converters are created on each call rather than held in
            // fields.
            var shopperContract = new ShopperConverter().Convert(shopper);
            var deviceContract = new DeviceConverter().convert(device);
            var store = storeConverter.Convert(smartOrder.store);
            var carts = cartConverter.Convert(smartOrder.carts);
            var items = bundleContainer.scannedItemContracts;
            var totalPrice = smartOrder.totalPrice;
            var totalGrossPrice = smartOrder.totalGrossPrice;
            var totalDiscount = smartOrder.totalDiscount;
            var totalItems = smartOrder.totalItems;
            var status = orderStatusConverter.Convert(smartOrder.status);
            var checkoutTime = smartOrder.checkoutTime;
            // As in the other direction, a missing score still yields a ScoreContract, with null
            // reliability.
            var score = new ScoreContract(smartOrder.score?.reliability);
            var rewards = rewardConverter.Convert(smartOrder.rewards);
            var validation = validationConverter.Convert(smartOrder.validation);
            var interventionResults = interventionResultConverter.Convert(smartOrder.interventionResults); 
            var scannedShoppingBags = shoppingBagConverter.convertToScannedShoppingBags(smartOrder.scannedShoppingBags);

            // bundleContainer.bundles goes last, matching the SmartOrderContract constructor, and
            // comes from the same container that produced items.
            return new SmartOrderContract(id, externalOrderId, memberId, shopperContract, deviceContract, 
                store, carts, items, totalPrice, totalGrossPrice, totalDiscount, totalItems, status, 
                checkoutTime, score, rewards, validation, interventionResults, scannedShoppingBags, bundleContainer.bundles);
        }
    }
}
