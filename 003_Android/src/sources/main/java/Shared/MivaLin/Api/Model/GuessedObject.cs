/*
 * Base for guessed results that carry a description and an existing quantity, written and read as
 * a string followed by a long.
 */
namespace Shared
{
    public abstract class GuessedObject : ISerializable, IDeserializable<GuessedObject>
    {
        public string description { get; set; }

        public long existingQuantity { get; set; }

        protected GuessedObject() { }
        protected GuessedObject(string description, long existingQuantity)
        {
            this.description = description;
            this.existingQuantity = existingQuantity;
        }

        #region Serialization methods

        /// <summary>
        /// Both methods are virtual; an override that calls the base keeps the string-then-long
        /// prefix, and its write and read order must match.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(description);
            serializer.WriteLong(existingQuantity);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            description = deserializer.ReadString();
            existingQuantity = deserializer.ReadLong();
        }
        #endregion
    }
}
