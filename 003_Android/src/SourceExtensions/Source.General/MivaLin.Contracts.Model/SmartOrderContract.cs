using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class SmartOrderContract
    {
        /// <summary>
        /// Unique id of the order
        /// </summary>
        public long id { get; set; }

        public long? externalOrderId { get; set; }

        /// <summary>
        /// Member id in the specific store (not used, and not saved by backend)
        /// </summary>
        public string memberId { get; set; }

        public ShopperContract shopper { get; set; }
        public DeviceContract device { get; set; }
        public StoreContract store { get; set; }
        public List<CartContract> carts { get; set; }
        public List<ScannedItemContract> items { get; set; }
        public double totalPrice { get; set; }

        /// <summary>
        /// Totol item price not taking into account taxes and discounts
        /// </summary>
        public double totalGrossPrice { get; set; }

        /// <summary>
        /// Total discount
        /// </summary>
        public double totalDiscount { get; set; }

        /// <summary>
        /// The total of all items scanned
        /// </summary>
        public int totalItems { get; set; }

        /// <summary>
        /// Status and description of the status
        /// </summary>
        public OrderStatusContract status { get; set; }

        /// <summary>
        /// Timestamp of when the order was checked out
        /// </summary>
        public long? checkoutTime { get; set; }

        /// <summary>
        /// Results of determining the trust level of the shopper for the current order
        /// </summary>
        public ScoreContract score { get; set; }

        /// <summary>
        /// Rewards given for pricereductions on order
        /// </summary>
        public List<PriceReductionRewardContract> rewards { get; set; }

        /// <summary>
        /// Details about order validation
        /// </summary>
        public ValidationContract validation { get; set; }

        /// <summary>
        /// Intervention details
        /// </summary>
        public List<AbstractInterventionResultContract> interventionResults { get; set; }

        /// <summary>
        /// List of bags in the order
        /// </summary>
        public List<ScannedShoppingBagContract> scannedShoppingBags { get; set; }

	    public List<BundleContract> bundles { get; set; }


		public SmartOrderContract() { }

        public SmartOrderContract(long id, long? externalOrderId, string memberId, ShopperContract shopper, DeviceContract device, StoreContract store, List<CartContract> carts, 
                                    List<ScannedItemContract> items, double totalPrice, double totalGrossPrice, double totalDiscount, int totalItems,
                                    OrderStatusContract status, long? checkoutTime, ScoreContract score, List<PriceReductionRewardContract> rewards,
                                    ValidationContract validation, List<AbstractInterventionResultContract> interventionResults,
                                    List<ScannedShoppingBagContract> scannedShoppingBags, List<BundleContract> bundles)
        {
            this.id = id;
            this.externalOrderId = externalOrderId;
            this.memberId = memberId;
            this.shopper = shopper;
            this.device = device;
            this.store = store;
            this.carts = carts;
            this.items = items;
            this.totalPrice = totalPrice;
            this.totalGrossPrice = totalGrossPrice;
            this.totalDiscount = totalDiscount;
            this.totalItems = totalItems;
            this.status = status;
            this.checkoutTime = checkoutTime;
            this.score = score;
            this.rewards = rewards;
            this.validation = validation;
            this.interventionResults = interventionResults;
            this.scannedShoppingBags = scannedShoppingBags;
	        this.bundles = bundles;
        }
    }
}
