/*
 * Converts guessed categories between their contract and model forms, each holding a description
 * and an existing quantity. Both list overloads return null for a null list. They convert each
 * element through the single-item overloads and leave out elements that come back null, so null
 * entries never reach the output.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class GuessedCategoryConverter
    {
        public GuessedCategoryConverter()
        {
        }

        public List<GuessedCategory> Convert(List<GuessedCategoryContract> guessedCategoryContracts)
        {
            if (guessedCategoryContracts == null)
            {
                return null;
            }

            var GuessedCategories = new List<GuessedCategory>();
            foreach (var guessedCategoryContractItem in guessedCategoryContracts)
            {
                var guessedCategory = Convert(guessedCategoryContractItem);
                // A null input element converts to null and is skipped, so the result can be
                // shorter than the input.
                if (guessedCategory != null)
                {
                    GuessedCategories.Add(guessedCategory);
                }
            }

            return GuessedCategories;
        }

        public List<GuessedCategoryContract> Convert(List<GuessedCategory> guessedCategories)
        {
            if (guessedCategories == null)
            {
                return null;
            }

            var guessedCategoryContracts = new List<GuessedCategoryContract>();
            foreach (var guessedCategory in guessedCategories)
            {
                var guessedCategoryContract = Convert(guessedCategory);
                // Same filtering as the contract-to-model list: null elements are dropped rather
                // than kept as null.
                if (guessedCategoryContract != null)
                {
                    guessedCategoryContracts.Add(guessedCategoryContract);
                }
            }

            return guessedCategoryContracts;
        }

        public GuessedCategory Convert(GuessedCategoryContract guessedCategoryContract)
        {
            if (guessedCategoryContract == null)
            {
                return null;
            }

            // Only description and existingQuantity are carried over, unchanged in both
            // directions.
            return new GuessedCategory(guessedCategoryContract.description, guessedCategoryContract.existingQuantity);
        }
        public GuessedCategoryContract Convert(GuessedCategory guessedCategory)
        {
            if (guessedCategory == null)
            {
                return null;
            }

            return new GuessedCategoryContract(guessedCategory.description, guessedCategory.existingQuantity);
        }
    }
}
