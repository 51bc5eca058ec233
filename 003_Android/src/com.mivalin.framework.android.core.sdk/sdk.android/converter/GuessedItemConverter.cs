/*
 * Converts guessed items between contract objects and client GuessedItem objects, one at a time or
 * as lists. The list overloads run the single-item overload on each element and keep only non-null
 * results. A null list therefore yields null, while null entries inside a list are dropped. Each
 * single conversion hands the action to GuessedItemActionConverter and the barcode type to
 * BarcodeTypeConverter. Both helpers are created once in the constructor and reused for every
 * call.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Converters
{
    public class GuessedItemConverter
    {

        private GuessedItemActionConverter actionConverter;
        private BarcodeTypeConverter barcodeTypeConverter;

        public GuessedItemConverter()
        {
            this.actionConverter = new GuessedItemActionConverter();
            this.barcodeTypeConverter = new BarcodeTypeConverter();
        }

        /// <summary>
        /// The input list is never modified; a new list is built from it. An empty input gives an
        /// empty, non-null result.
        /// </summary>
        public List<GuessedItem> Convert(List<Shared.MivaLin.Contracts.Model.GuessedItemContract> guessedItemContracts)
        {
            if (guessedItemContracts == null)
            {
                return null;
            }

            List<GuessedItem> guessedItems = new List<GuessedItem>();
            foreach (Shared.MivaLin.Contracts.Model.GuessedItemContract guessedItemContract in guessedItemContracts)
            {
                GuessedItem guessedItem = Convert(guessedItemContract);
                // The single-item Convert returns null only for a null contract, so this check
                // drops exactly the null entries. For example, [a, null, b] becomes a two-item
                // list.
                if (guessedItem != null)
                {
                    guessedItems.Add(guessedItem);
                }
            }

            return guessedItems;
        }

        public List<Shared.MivaLin.Contracts.Model.GuessedItemContract> Convert(List<GuessedItem> guessedItems)
        {
            if (guessedItems == null)
            {
                return null;
            }

            List<Shared.MivaLin.Contracts.Model.GuessedItemContract> guessedItemContracts = new List<Shared.MivaLin.Contracts.Model.GuessedItemContract>();
            foreach (GuessedItem guessedItem in guessedItems)
            {
                Shared.MivaLin.Contracts.Model.GuessedItemContract guessedItemContract = Convert(guessedItem);
                if (guessedItemContract != null)
                {
                    guessedItemContracts.Add(guessedItemContract);
                }
            }

            return guessedItemContracts;
        }

        /// <summary>
        /// The contract stores the barcode as two flat fields, scannedBarcode and barcodeType. They
        /// are combined here into one SmartBarcode.
        /// </summary>
        public GuessedItem Convert(Shared.MivaLin.Contracts.Model.GuessedItemContract guessedItemContract)
        {
            if (guessedItemContract == null)
            {
                return null;
            }

            return new GuessedItem(
                guessedItemContract.description,
                guessedItemContract.existingQuantity,
                guessedItemContract.itemId,
                new SmartBarcode(guessedItemContract.scannedBarcode, barcodeTypeConverter.Convert(guessedItemContract.barcodeType)),
                actionConverter.Convert(guessedItemContract.action));
        }

        /// <summary>
        /// The reverse of the overload above: the SmartBarcode is split back into the contract's
        /// separate data and type fields. scannedBarcode is read without a null check, so it must
        /// be set on every item passed in.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.GuessedItemContract Convert(GuessedItem guessedItem)
        {
            if (guessedItem == null)
            {
                return null;
            }

            return new Shared.MivaLin.Contracts.Model.GuessedItemContract(
                guessedItem.description,
                guessedItem.existingQuantity, 
                guessedItem.itemId,
                guessedItem.scannedBarcode.Data,
                barcodeTypeConverter.Convert(guessedItem.scannedBarcode.BarcodeType),
                actionConverter.Convert(guessedItem.action));
        }
    }
}
