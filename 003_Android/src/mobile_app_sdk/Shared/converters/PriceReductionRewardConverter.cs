/*
 * Converts price reduction rewards between contract and model forms, either singly or as lists. A
 * reward carries a reduction price, a related promotion and related scanned items. The promotion
 * goes through a PromotionConverter and the items through a ScannedItemsConverter. The list
 * overloads keep input order, return null for a null list and drop entries that convert to null.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PriceReductionRewardConverter
    {
        private PromotionConverter promotionConverter;
        private ScannedItemsConverter scannedItemsConverter;

        /// <summary>
        /// A caller may pass in an existing ScannedItemsConverter to share it; when the argument is
        /// omitted or null, a new one is created.
        /// </summary>
        public PriceReductionRewardConverter(ScannedItemsConverter scannedItemsConverter = null)
        {
            this.promotionConverter = new PromotionConverter();
            this.scannedItemsConverter = scannedItemsConverter == null ? new ScannedItemsConverter() : scannedItemsConverter;
        }

        public List<PriceReductionReward> Convert(List<PriceReductionRewardContract> rewardContracts)
        {
            if (rewardContracts == null)
            {
                return null;
            }
            List<PriceReductionReward> priceReductionRewards = new List<PriceReductionReward>();
            foreach (var rewardContract in rewardContracts)
            {
                var tempPriceReductionReward = Convert(rewardContract);
                if (tempPriceReductionReward != null)
                {
                    priceReductionRewards.Add(tempPriceReductionReward);
                }
            }
            return priceReductionRewards;
        }

        public PriceReductionReward Convert(PriceReductionRewardContract rewardContract)
        {
            if (rewardContract == null)
            {
                return null;
            }
            // The reduction price is copied unchanged. The promotion converter returns null for a
            // null promotion, so the reward is still built when no promotion is present.
            return new PriceReductionReward(rewardContract.reductionPrice,
                promotionConverter.Convert(rewardContract.relatedPormotion),
                scannedItemsConverter.Convert(rewardContract.relatedItems, null));
        }

        public List<PriceReductionRewardContract> Convert(List<PriceReductionReward> rewards)
        {
            if (rewards == null)
            {
                return null;
            }
            List<PriceReductionRewardContract> priceReductionRewardContracts = new List<PriceReductionRewardContract>();
            foreach (var reward in rewards)
            {
                var tempPriceReductionRewardContract = Convert(reward);
                if (tempPriceReductionRewardContract != null)
                {
                    priceReductionRewardContracts.Add(tempPriceReductionRewardContract);
                }
            }
            return priceReductionRewardContracts;
        }

        public PriceReductionRewardContract Convert(PriceReductionReward reward)
        {
            if (reward == null)
            {
                return null;
            }
            // The scanned items converter returns an object here, and only its
            // scannedItemContracts is kept. When that object is null, the ?. operator gives null
            // items instead of throwing.
            return new PriceReductionRewardContract(reward.reductionPrice
                                                    , promotionConverter.Convert(reward.relatedPormotion),
                                                    scannedItemsConverter.Convert(reward.relatedItems)
                                                    ?.scannedItemContracts);
        }
    }
}
