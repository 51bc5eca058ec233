namespace Shared
{
    /// <summary>
    /// Configuration for admin features
    /// </summary>
    public class AdminConfiguration : ISerializable, IDeserializable<AdminConfiguration>
    {
        #region public properties
        public bool showCustomerTrustLevelInAdminScreens { get; private set; }
        #endregion public properties

        #region constructor
        public AdminConfiguration()
        {

        }

        public AdminConfiguration(bool allowDepartmentSale, bool showCustomerTrustLevelInAdminScreens)
        {
            this.showCustomerTrustLevelInAdminScreens = showCustomerTrustLevelInAdminScreens;
        }
        #endregion

        #region IMarshal Implementation

        /// <summary>
        /// Method to serialize this object
        /// </summary>
        /// <param name="serializer">an IMarshaler object used to serialize</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(this.showCustomerTrustLevelInAdminScreens);
        }

        /// <summary>
        /// Deserialize method 
        /// </summary>
        /// <param name="deserializer">IDeserializer containing the data to deserialize</param>
        public void Deserialize(IDeserializer deserializer)
        {
            this.showCustomerTrustLevelInAdminScreens = deserializer.ReadBoolean();
        }

        public override string ToString()
        {
            return $"{this.GetType().Name} - " +
                $"showCustomerTrustLevelInAdminScreens: {showCustomerTrustLevelInAdminScreens}";
        }
        #endregion 
    }
}
