/*
 * Copies promotions between contract and model types, either singly or as lists; each promotion
 * holds an id, description, minimum quantity, discounted price and barcode. Each list overload
 * calls the single-item overload for every entry in order. It returns null for a null list, skips
 * entries that come back null, and gives an empty list for an empty input.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PromotionConverter
    {
        public List<Promotion> Convert(List<PromotionContract> promotionContracts)
        {
            if (promotionContracts == null)
            {
                return null;
            }
            List<Promotion> promotions = new List<Promotion>();
            foreach (var promotionContract in promotionContracts)
            {
                // For example, [p1, null, p2] yields [P1, P2], so result positions can shift
                // relative to the input.
                var tempPromotion = Convert(promotionContract);
                if (tempPromotion != null)
                {
                    promotions.Add(tempPromotion);
                }
            }
            return promotions;
        }


        public List<PromotionContract> Convert(List<Promotion> promotions)
        {
            if (promotions == null)
            {
                return null;
            }
            List<PromotionContract> promotionContracts = new List<PromotionContract>();
            foreach (var promotion in promotions)
            {
                var tempPromotionContract = Convert(promotion);
                if (tempPromotionContract != null)
                {
                    promotionContracts.Add(tempPromotionContract);
                }
            }
            return promotionContracts;
        }


        public Promotion Convert(PromotionContract promotionContract)
        {
            if (promotionContract == null)
            {
                return null;
            }
            // The five values are passed by position, so both constructors must keep the same
            // parameter order.
            return new Promotion(promotionContract.id,
                promotionContract.description, promotionContract.minimumQuantity,
                promotionContract.discountedPrice, promotionContract.barcode);
        }

        public PromotionContract Convert(Promotion promotion)
        {
            if (promotion == null)
            {
                return null;
            }
            return new PromotionContract(promotion.id,
                promotion.description, promotion.minimumQuantity,
                promotion.discountedPrice, promotion.barcode);
        }
    }
}
