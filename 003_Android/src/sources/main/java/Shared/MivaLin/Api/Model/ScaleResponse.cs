namespace Shared
{
    /// <summary>
    /// Scale response
    /// </summary>
    public class ScaleResponse : ISerializable, IDeserializable<ScaleResponse>
    {
        #region public properties
        public ScaleError? error { get; set; }
        #endregion public properties

        #region constructor
        public ScaleResponse()
        {
        }

        public ScaleResponse(ScaleError? error)
        {
            this.error = error;
        }
        #endregion constructor

        #region Serialization methods

        /// <summary>
        /// Deserialize method
        /// </summary>
        /// <param name="deserializer">IDeserializer object used to deserialize this ScaleResponse object</param>
        public void Deserialize(IDeserializer deserializer)
        {
            var error = deserializer.ReadInt();
            if (error >= 0)
            {
                this.error = (ScaleError)error;
            }
        }

        /// <summary>
        /// Serializes this object
        /// </summary>
        /// <param name="serializer">ISerializer object used to serialize this ScaleResponse object</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteInt((int)(error ?? (ScaleError)(-1)));
        }
        #endregion Serialization methods
    }
}
