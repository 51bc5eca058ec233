/*
 * Converts shopper data extender contracts to models, singly or as lists, and converts model lists
 * back to contracts.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IShopperDataExtenderConverter
    {
        List<ShopperDataExtender> Convert(List<ShopperDataExtenderContract> itemDataExtenderContracts);
        /// <summary>
        /// Only the contract-to-model direction has a single-item overload.
        /// </summary>
        ShopperDataExtender Convert(ShopperDataExtenderContract itemDataExtenderContract);
        List<ShopperDataExtenderContract> Convert(List<ShopperDataExtender> itemDataExtender);
    }
}
