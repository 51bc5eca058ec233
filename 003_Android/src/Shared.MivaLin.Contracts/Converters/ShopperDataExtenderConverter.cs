/*
 * Converts shopper data extenders between contract and model, one at a time or as lists. The list
 * methods return null for a null list and skip null entries. The single-item methods copy the id
 * and the shopper value into a new object of the other type. Those single-item methods are
 * virtual, and the list methods call them, so a subclass that overrides the single-item mapping
 * changes the list conversions too.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ShopperDataExtenderConverter : IShopperDataExtenderConverter
    {
        /// <summary>
        /// A null list gives null, not an empty list, and null items are omitted, so [x, null]
        /// produces a one-element list.
        /// </summary>
        public List<ShopperDataExtender> Convert(List<ShopperDataExtenderContract> shopperDataExtenderContracts)
        {
            if (shopperDataExtenderContracts == null)
            {
                return null;
            }

            List<ShopperDataExtender> shopperDataExtenders = new List<ShopperDataExtender>();
            foreach (var shopperDataExtenderContract in shopperDataExtenderContracts)
            {
                var shopperDataExtender = Convert(shopperDataExtenderContract);
                if (shopperDataExtender != null)
                {
                    shopperDataExtenders.Add(shopperDataExtender);
                }
            }

            return shopperDataExtenders;
        }

        /// <summary>
        /// Mirrors the contract-to-model list conversion: null stays null, and null items are
        /// omitted.
        /// </summary>
        public List<ShopperDataExtenderContract> Convert(List<ShopperDataExtender> shopperDataExtenders)
        {
            if (shopperDataExtenders == null)
            {
                return null;
            }

            List<ShopperDataExtenderContract> shopperDataExtenderContracts = new List<ShopperDataExtenderContract>();
            foreach (var shopperDataExtender in shopperDataExtenders)
            {
                var shopperDataExtenderContract = Convert(shopperDataExtender);
                if (shopperDataExtenderContract != null)
                {
                    shopperDataExtenderContracts.Add(shopperDataExtenderContract);
                }
            }

            return shopperDataExtenderContracts;
        }

        /// <summary>
        /// Virtual, so a derived converter can map extra extender data; the list methods above
        /// route through this override.
        /// </summary>
        public virtual ShopperDataExtender Convert(ShopperDataExtenderContract shopperDataExtenderContract)
        {
            if (shopperDataExtenderContract == null)
            {
                return null;
            }

            return new ShopperDataExtender(shopperDataExtenderContract.id, shopperDataExtenderContract.shopper);
        }

        /// <summary>
        /// Virtual for the same reason; it returns null for null input, and the list method then
        /// skips that entry.
        /// </summary>
        public virtual ShopperDataExtenderContract Convert(ShopperDataExtender shopperDataExtender)
        {
            if (shopperDataExtender == null)
            {
                return null;
            }

            return new ShopperDataExtenderContract(shopperDataExtender.id, shopperDataExtender.shopper);
        }
    }
}
