/*
 * Groups the app's configuration sections into one object: general, user flow, admin, the
 * connection settings, handheld, and an extender for additional data. The full constructor or
 * Deserialize fills it, and Deserialize reads each section as a nested object in turn. The object
 * also records the moment it was constructed, and secondsSinceCreation reports how long ago that
 * was.
 */
using System;

namespace Shared
{
    /// <summary>
    /// Contains all configuration for the current instance of the app (i.e: stores, pay with card...)
    /// </summary>
    public class SmartAppConfiguration : ISerializable, IDeserializable<SmartAppConfiguration>
    {
        #region public properties
        public GeneralConfiguration generalConfiguration { get; private set; }
        public UserFlowConfiguration userFlowConfiguration { get; private set; }
        public AdminConfiguration adminConfiguration { get; private set; }
        public PubSubConfiguration pubSubConfiguration { get; private set; }
        public AppConfigurationDataExtender appConfigurationDataExtender { get; private set; }
        public HandHeldConfiguration hhdConfiguration { get; private set; }
        #endregion public properties

        #region private properties
        /// <summary>
        /// This value is not serialized, and Deserialize leaves it untouched. For a deserialized
        /// instance, the age therefore counts from when that instance was constructed, not from
        /// when the data was first produced.
        /// </summary>
        private DateTime creationDate { get; }
        #endregion private properties

        #region constructor
        public SmartAppConfiguration()
        {
            this.creationDate = DateTime.Now;
        }

        /// <summary>
        /// Constructor that receives general configuration
        /// </summary>
        public SmartAppConfiguration(GeneralConfiguration generalConfiguration, UserFlowConfiguration userFlowConfiguration, AdminConfiguration adminConfiguration, PubSubConfiguration pubSubConfiguration, HandHeldConfiguration hhdConfiguration, AppConfigurationDataExtender appConfigurationDataExtender) : this()
        {
            // Chaining to this() stamps creationDate before these assignments, so both
            // constructors record the construction time.
            this.generalConfiguration = generalConfiguration;
            this.userFlowConfiguration = userFlowConfiguration;
            this.adminConfiguration = adminConfiguration;
            this.pubSubConfiguration = pubSubConfiguration;
            this.appConfigurationDataExtender = appConfigurationDataExtender;
            this.hhdConfiguration = hhdConfiguration;
        }
        #endregion constructor

        #region Operations

        /// <summary>
        /// Returns the number of seconds since the initialization of this instance.
        /// </summary>
        /// <returns></returns>
        public double secondsSinceCreation()
        {
            // Computed as the difference between two local DateTime.Now readings, so a result of
            // 90.5 means a minute and a half has passed. A change to the device clock in between
            // shifts the result.
            return (DateTime.Now - creationDate).TotalSeconds;
        }
        #endregion Operations

        #region IMarshal Implementation

        /// <summary>
        /// Method to serialize this object
        /// </summary>
        /// <param name="serializer">an ISerializer object used to serialize</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            // Sections are written in this order, with the handheld section before the extender,
            // and Deserialize reads them in the same order. Each section's own fields follow
            // inline, so a field added to any nested class shifts everything read after it.
            serializer.WriteSerializable(this.generalConfiguration, flags);
            serializer.WriteSerializable(this.userFlowConfiguration, flags);
            serializer.WriteSerializable(this.adminConfiguration, flags);
            serializer.WriteSerializable(this.pubSubConfiguration, flags);
            serializer.WriteSerializable(this.hhdConfiguration, flags);
            serializer.WriteSerializable(this.appConfigurationDataExtender, flags);
        }

        /// <summary>
        /// Deserialize method 
        /// </summary>
        /// <param name="deserializer">IDeserializer containing the data to deserialize</param>
        public void Deserialize(IDeserializer deserializer)
        {
            this.generalConfiguration = deserializer.ReadDeserializable<GeneralConfiguration>();
            this.userFlowConfiguration = deserializer.ReadDeserializable<UserFlowConfiguration>();
            this.adminConfiguration = deserializer.ReadDeserializable<AdminConfiguration>();
            this.pubSubConfiguration = deserializer.ReadDeserializable<PubSubConfiguration>();
            this.hhdConfiguration = deserializer.ReadDeserializable<HandHeldConfiguration>();
            this.appConfigurationDataExtender = deserializer.ReadDeserializable<AppConfigurationDataExtender>();
        }
        #endregion IMarshal Implementation
    }
}
