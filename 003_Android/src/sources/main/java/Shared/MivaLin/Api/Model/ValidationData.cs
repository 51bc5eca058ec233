namespace Shared
{
    /// <summary>
    /// Validation response containing data of the scale validation
    /// </summary>
    public class ValidationData : ISerializable, IDeserializable<ValidationData>
    {
        #region public properties
        public double weight { get; set; } //weight from the scale's barcode
        public ScaleResponse scaleResponse { get; set; } //response code for the scale's barcode
        #endregion public properties

        #region constructor
        public ValidationData()
        {
        }

        public ValidationData(double weight, ScaleResponse scaleResponse)
        {
            this.weight = weight;
            this.scaleResponse = scaleResponse;
        }
        #endregion constructor

        #region Serialization methods

        /// <summary>
        /// Deserialize method
        /// </summary>
        /// <param name="deserializer">IDeserializer object used to deserialize this ValidationData object</param>
        public void Deserialize(IDeserializer deserializer)
        {
            weight = deserializer.ReadDouble();
            scaleResponse = deserializer.ReadDeserializable<ScaleResponse>();
        }

        /// <summary>
        ///  Serializes this object
        /// </summary>
        /// <param name="serializer">ISerializer object used to serialize this ValidationData object</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(weight);
            serializer.WriteSerializable(scaleResponse, flags);
        }
        #endregion Serialization methods
    }
}
