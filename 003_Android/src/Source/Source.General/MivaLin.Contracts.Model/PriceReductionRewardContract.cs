using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class PriceReductionRewardContract
    {
        /// <summary>
        /// How much price reduction to this item
        /// </summary>
        public double reductionPrice { get; set; }

        /// <summary>
        /// The related pormotion
        /// </summary>
        public PromotionContract relatedPormotion { get; set; }

        /// <summary>
        /// List of items that are related to this reward
        /// </summary>
        public List<ScannedItemContract> relatedItems { get; set; }

        public PriceReductionRewardContract() { }

        public PriceReductionRewardContract(double reductionPrice, PromotionContract relatedPormotion, List<ScannedItemContract> relatedItems)
        {
            this.reductionPrice = reductionPrice;
            this.relatedPormotion = relatedPormotion;
            this.relatedItems = relatedItems;
        }

        
    }

}
