/*
 * Category kind of guessed object, adding nothing to its base's description and existing quantity.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class GuessedCategoryContract : GuessedObjectContract
    {
        public GuessedCategoryContract(){}
        public GuessedCategoryContract(string description, long existingQuantity) : base(description, existingQuantity){}
    }
}
