/*
 * Converts item data extenders between contract and model form, in both directions, singly or in
 * lists.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IItemDataExtenderConverter
    {
        /// <summary>
        /// A bare null passed to Convert is ambiguous among these reference-type overloads and will
        /// not compile; cast it to pick one.
        /// </summary>
        List<ItemDataExtender> Convert(List<ItemDataExtenderContract> itemDataExtenderContracts);
        List<ItemDataExtenderContract> Convert(List<ItemDataExtender> itemDataExtenders);
        ItemDataExtender Convert(ItemDataExtenderContract itemDataExtenderContract);
        ItemDataExtenderContract Convert(ItemDataExtender itemDataExtender);
    }
}
