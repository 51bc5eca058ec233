/*
 * Converts linked-item contracts into LinkedItem models, singly or as a list, where the list
 * overload runs each entry through the single overload.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LinkedItemConverter
    {
        public List<LinkedItem> Convert(List<LinkedItemContract> linkedItemContracts)
        {
            // A null list returns null, not an empty list, so callers can tell a missing list from
            // an empty one.
            if (linkedItemContracts == null)
                return null;

            var linkedItems = new List<LinkedItem>();
            foreach (var linkedItemContract in linkedItemContracts)
            {
                var linkedItem = Convert(linkedItemContract);
                // Null entries are dropped, so three contracts with one null yield two items.
                if (linkedItem != null)
                    linkedItems.Add(linkedItem);
            }
            return linkedItems;
        }

        public LinkedItem Convert(LinkedItemContract linkedItemContract)
        {
            if (linkedItemContract == null)
                return null;

            return new LinkedItem(linkedItemContract.barcode, linkedItemContract.itemId, linkedItemContract.description, linkedItemContract.units);
        }
    }
}
