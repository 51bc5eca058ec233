/*
 * Maps guessed-item actions in both directions between the contract enum and the client enum. The
 * two Convert overloads mirror each other, pairing Add with Add and Remove with Remove.
 */
namespace Shared.MivaLin.Contracts.Converters
{
    public class GuessedItemActionConverter
    {

        public GuessedItemAction Convert(Shared.MivaLin.Contracts.Model.GuessedItemActionContract cartTypeContract)
        {
            switch (cartTypeContract)
            {
                case Shared.MivaLin.Contracts.Model.GuessedItemActionContract.Add:
                    return GuessedItemAction.Add;
                case Shared.MivaLin.Contracts.Model.GuessedItemActionContract.Remove:
                    return GuessedItemAction.Remove;
            }
            // Any value other than Add or Remove, such as an undefined number cast to the enum,
            // falls back to Add instead of throwing.
            return GuessedItemAction.Add;
        }

        public Shared.MivaLin.Contracts.Model.GuessedItemActionContract Convert(GuessedItemAction cartType)
        {
            switch (cartType)
            {
                case GuessedItemAction.Add:
                    return Shared.MivaLin.Contracts.Model.GuessedItemActionContract.Add;
                case GuessedItemAction.Remove:
                    return Shared.MivaLin.Contracts.Model.GuessedItemActionContract.Remove;
            }
            // Unlisted client values also fall back to Add, so both directions treat Add as the
            // default.
            return Shared.MivaLin.Contracts.Model.GuessedItemActionContract.Add;
        }
        
    }
}
