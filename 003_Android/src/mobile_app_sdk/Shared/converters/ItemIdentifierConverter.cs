/*
 * Converts item identifiers, each an id with a code, between contract and model forms, either
 * singly or as lists. The list overloads walk the input in order and call the single-item overload
 * for each entry. A null list gives null, null entries are dropped, and an empty list gives an
 * empty list. For example, [a, null, b] becomes the two-item list [A, B].
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemIdentifierConverter
    {
        public List<ItemIdentifier> Convert(
            List<ItemIdentifierContract> itemIdentifierContracts
        )
        {
            if (itemIdentifierContracts == null)
            {
                return null;
            }
            List<ItemIdentifier> itemIdentifierses = new List<ItemIdentifier>();
            foreach (
                ItemIdentifierContract itemIdentifierContract in itemIdentifierContracts
            )
            {
                ItemIdentifier tempItemIdentifier = Convert(itemIdentifierContract);
                // Because nulls are dropped, output indexes need not line up with input indexes.
                if (tempItemIdentifier != null)
                {
                    itemIdentifierses.Add(tempItemIdentifier);
                }
            }
            return itemIdentifierses;        }

        public List<ItemIdentifierContract> Convert(
            List<ItemIdentifier> itemIdentifiers
        )
        {
            if (itemIdentifiers == null)
            {
                return null;
            }
            List<ItemIdentifierContract> itemIdentifierContracts = new List<ItemIdentifierContract>();
            foreach (ItemIdentifier itemIdentifier in itemIdentifiers)
            {
                ItemIdentifierContract tempItemIdentifierContract = Convert(itemIdentifier);
                if (tempItemIdentifierContract != null)
                {
                    itemIdentifierContracts.Add(tempItemIdentifierContract);
                }
            }
            return itemIdentifierContracts;        }

        public ItemIdentifier Convert(ItemIdentifierContract itemIdentifierContract)
        {
            if (itemIdentifierContract == null)
            {
                return null;
            }
            // The contract is known to be non-null after the check above, and if the id expression
            // yields null, 0 is used instead.
            return new ItemIdentifier(
                id: itemIdentifierContract?.id ?? 0,
                code: itemIdentifierContract.code
            );
        }

        public ItemIdentifierContract Convert(
            ItemIdentifier itemIdentifier
        )
        {
            if (itemIdentifier == null)
            {
                return null;
            }
            // The reverse direction copies id and code as they are, with no fallback.
            return new ItemIdentifierContract(
                id: itemIdentifier.id,
                code: itemIdentifier.code
            );
        }
    }
}
