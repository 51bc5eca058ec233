/*
 * Marks whether a guessed item is being added or removed.
 */
namespace Shared {
    public enum GuessedItemAction
    { 
        Add, Remove 
    }
}
