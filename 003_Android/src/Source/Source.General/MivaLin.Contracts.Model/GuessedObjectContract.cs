namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// An object (category or item) that was guessed by the intelligence layer
    /// </summary>
    public abstract class GuessedObjectContract
    {
        /// <summary>
        /// description of the guessed object
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// number of existing ones of guessed object, according ot intelligence layer
        /// </summary>
        public long existingQuantity { get; set; }

        protected GuessedObjectContract(){}

        protected GuessedObjectContract(string description, long existingQuantity)
        {
            this.description = description;
            this.existingQuantity = existingQuantity;
        }
    }
}
