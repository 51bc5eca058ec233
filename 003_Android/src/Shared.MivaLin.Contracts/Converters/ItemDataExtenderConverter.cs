/*
 * Converts item data extenders between their contract and model forms in both directions and
 * implements IItemDataExtenderConverter. The list overloads loop over the single-item overloads,
 * which copy only id and type. Because the single-item overloads are virtual, a subclass that
 * overrides them also changes what the list overloads produce.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemDataExtenderConverter : IItemDataExtenderConverter
    {
        public List<ItemDataExtender> Convert(List<ItemDataExtenderContract> itemDataExtenderContracts)
        {
            // Null input gives null. Null elements are skipped, so [x, null] becomes a one-element
            // list.
            if (itemDataExtenderContracts == null)
            {
                return null;
            }

            List<ItemDataExtender> itemDataExtenders = new List<ItemDataExtender>();
            foreach (var itemDataExtenderContract in itemDataExtenderContracts)
            {
                ItemDataExtender itemDataExtender = Convert(itemDataExtenderContract);
                if (itemDataExtender != null)
                {
                    itemDataExtenders.Add(itemDataExtender);
                }
            }

            return itemDataExtenders;
        }

        public List<ItemDataExtenderContract> Convert(List<ItemDataExtender> itemDataExtenders)
        {
            if (itemDataExtenders == null)
            {
                return null;
            }

            List<ItemDataExtenderContract> itemDataExtenderContracts = new List<ItemDataExtenderContract>();
            foreach (var itemDataExtender in itemDataExtenders)
            {
                var itemDataExtenderContract = Convert(itemDataExtender);
                if (itemDataExtenderContract != null)
                {
                    itemDataExtenderContracts.Add(itemDataExtenderContract);
                }
            }

            return itemDataExtenderContracts;
        }

        /// <summary>
        /// Virtual so derived converters can carry more than id and type; the list overload above
        /// dispatches here.
        /// </summary>
        public virtual ItemDataExtender Convert(ItemDataExtenderContract itemDataExtenderContract)
        {
            if (itemDataExtenderContract == null)
            {
                return null;
            }

            return new ItemDataExtender(itemDataExtenderContract.id, itemDataExtenderContract.type);
        }

        /// <summary>
        /// Reverse of the contract overload: a null model gives null, otherwise a contract with the
        /// same id and type.
        /// </summary>
        public virtual ItemDataExtenderContract Convert(ItemDataExtender itemDataExtender)
        {
            if (itemDataExtender == null)
            {
                return null;
            }

            return new ItemDataExtenderContract(itemDataExtender.id, itemDataExtender.type);
        }
    }
}
