namespace Shared
{

    ///<description>
    /// Defines a contract for classes that allows the inclusion of more data to the SmartAppConfiguration data retrived from the server. Its main goal is to allow insertion of retailer configuration
    /// </description>
    public class AppConfigurationDataExtender : ISerializable, IDeserializable<AppConfigurationDataExtender>
    {
        #region Serialization methods

        /// <summary>
        /// Deserialize method
        /// </summary>
        /// <param name="deserializer">IDeserializer object used to deserialize this AppConfigurationDataExtender object</param>
        public virtual void Deserialize(IDeserializer deserializer)
        { }

        /// <summary>
        /// Serialize method
        /// </summary>
        /// <param name="serializer">ISerializer object used to serialize this AppConfigurationDataExtender object</param>
        public virtual void Serialize(ISerializer serializer, int flags)
        { }
        #endregion Serialization methods

        ///<summary>
        /// ToString method
        ///</summary>
        public override string ToString()
        {
            return GetType().Name ?? "";
        }
    }
}
