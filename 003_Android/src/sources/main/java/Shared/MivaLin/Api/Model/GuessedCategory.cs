namespace Shared
{

    /// <summary>
    /// A category from a categorization for an image
    /// </summary>
    public class GuessedCategory : GuessedObject, IDeserializable<GuessedCategory>
    {    
        public GuessedCategory() : base()
        { }

        public GuessedCategory(string description, long existingQuantity) : base(description, existingQuantity)
        { }
    }
}
