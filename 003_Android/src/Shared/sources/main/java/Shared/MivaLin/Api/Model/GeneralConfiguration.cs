/*
 * Holds store-wide settings received as part of the app configuration: supported languages and
 * display currencies, the weight unit, the retailer's cart types and two flags. Values are fixed
 * once the full constructor or Deserialize sets them; the one exception is setSupportedLenguages,
 * which can replace the language array afterwards. Serialize and Deserialize walk the fields in
 * the same order, and that shared order is the wire format.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    /// <summary>
    /// Stores contain all the relevant information of physical stores (i.e. branch is a store, the franchise is a company).
    /// This has all the information to organize the presentation of store related functionality
    /// </summary>
    public class GeneralConfiguration : ISerializable, IDeserializable<GeneralConfiguration>
    {
        #region public properties
        public Language[] supportedLanguages { get; private set; }
        public Currency[] supportedDisplayCurrencies { get; private set; }
        public UnitOfMeasure weightUnitOfMeasure { get; private set; }
        public CartType[] retailerCartTypes { get; private set; }
        public bool requestResponseLog { get; private set; }
        public bool shouldRemoveCheckDigit { get; private set; }
        #endregion public properties

        #region constructor
        public GeneralConfiguration()
        {

        }

        public GeneralConfiguration(Language[] supportedLanguages, Currency[] supportedDisplayCurrencies, UnitOfMeasure weightUnitOfMeasure, CartType[] retailerCartTypes, bool requestResponseLog, bool shouldRemoveCheckDigit)
        {
            this.supportedLanguages = supportedLanguages;
            this.supportedDisplayCurrencies = supportedDisplayCurrencies;
            this.weightUnitOfMeasure = weightUnitOfMeasure;
            this.retailerCartTypes = retailerCartTypes;
            this.requestResponseLog = requestResponseLog;
            this.shouldRemoveCheckDigit = shouldRemoveCheckDigit;
        }
        #endregion constructor

        #region operations

        /// <summary>
        /// This is the only mutator after construction. It stores the given array reference rather
        /// than copying elements, so later changes to that array show through supportedLanguages. A
        /// null argument is accepted as is.
        /// </summary>
        public void setSupportedLenguages(Language [] supportedLanguages)
        {
            this.supportedLanguages = supportedLanguages; 
        }
        #endregion operations

        #region IMarshal Implementation

        /// <summary>
        /// Method to serialize this object
        /// </summary>
        /// <param name="serializer">an IMarshaler object used to serialize</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            // Order must match Deserialize exactly: two serializable arrays, one enum, one enum
            // array, then two booleans. Inserting or swapping a field misreads every value after
            // it. The flags argument is passed only to the two nested arrays.
            serializer.WriteSerializableArray(supportedLanguages, flags);
            serializer.WriteSerializableArray(supportedDisplayCurrencies, flags);

            serializer.WriteEnum(this.weightUnitOfMeasure);

            serializer.WriteEnumArray(this.retailerCartTypes);

            serializer.WriteBoolean(this.requestResponseLog);
            serializer.WriteBoolean(this.shouldRemoveCheckDigit);
        }

        /// <summary>
        /// Deserialize method 
        /// </summary>
        /// <param name="deserializer">IDeserializer containing the data to deserialize</param>
        public void Deserialize(IDeserializer deserializer)
        {
            supportedLanguages = deserializer.ReadDeserializableArray<Language>();
            supportedDisplayCurrencies = deserializer.ReadDeserializableArray<Currency>();
            weightUnitOfMeasure = deserializer.ReadEnum<UnitOfMeasure>();
            retailerCartTypes = deserializer.ReadEnumArray<CartType>();
            requestResponseLog = deserializer.ReadBoolean();
            shouldRemoveCheckDigit = deserializer.ReadBoolean();
        }

        public override string ToString()
        {
            // retailerCartTypes must be non-null here, since string.Join throws
            // ArgumentNullException for a null sequence. supportedDisplayCurrencies and
            // shouldRemoveCheckDigit are left out of the text.
            return $"{this.GetType().Name} - supportedLanguages: {supportedLanguages}, weightUnitOfMeasure: {weightUnitOfMeasure}, " +
                $"retailerCartTypes: [{string.Join(",", retailerCartTypes)}], requestResponseLog: {requestResponseLog}";
        }
        #endregion IMarshal Implementation
    }
}
