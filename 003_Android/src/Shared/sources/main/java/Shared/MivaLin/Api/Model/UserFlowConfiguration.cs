/*
 * Stores eight session settings: two cart flags and counts, a weight-warning item count,
 * split-bill and rate-popup flags, an auto-post flag and two timeout values. The full constructor
 * or Deserialize sets all eight together, and other classes can only read them. Nothing here
 * checks ranges, so zero or negative numbers pass through exactly as received.
 */
namespace Shared
{
    ///<description>
    ///User configuration for app session
    ///</description>
    public class UserFlowConfiguration : ISerializable, IDeserializable<UserFlowConfiguration>
    {
        #region public properties
        public bool allowMultipleCarts { get; private set; }
        public int maxCartNum { get; private set; }
        public int weightWarningItems { get; private set; }
        public bool allowSplitBill { get; private set; }
        public int validationTimeoutSec { get; private set; }
        public bool shouldPresentRatePopup { get; private set; }
        public bool autoPostAfterAllInterventionsApproved { get; private set; }
        public int postTicketTimeoutSec { get; private set; }
        #endregion

        #region Constructor
        public UserFlowConfiguration()
        {

        }

        /// <summary>
        /// Parameters map one to one onto the properties with no validation, and their order
        /// matches the serialization order below.
        /// </summary>
        public UserFlowConfiguration(bool allowMultipleCarts, int maxCartNum, int weightWarningItems, bool allowSplitBill, int validationTimeoutSec, bool shouldPresentRatePopup, bool autoPostAfterAllInterventionsApproved, int postTicketTimeoutSec)
        {
            this.allowMultipleCarts = allowMultipleCarts;
            this.maxCartNum = maxCartNum;
            this.weightWarningItems = weightWarningItems;
            this.allowSplitBill = allowSplitBill;
            this.validationTimeoutSec = validationTimeoutSec;
            this.shouldPresentRatePopup = shouldPresentRatePopup;
            this.autoPostAfterAllInterventionsApproved = autoPostAfterAllInterventionsApproved;
            this.postTicketTimeoutSec = postTicketTimeoutSec;
        }
        #endregion

        #region IMarshal Implementation

        ///<summary>
        /// Serialize method 
        ///</summary>
        ///<param name="serializer">ISerializer to write the data to serialize</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            // Wire order is bool, int, int, bool, int, bool, bool, int, mirrored exactly in
            // Deserialize. Because booleans and ints are interleaved, swapping two neighbours
            // would read values with the wrong type from that point on.
            serializer.WriteBoolean(this.allowMultipleCarts);
            serializer.WriteInt(this.maxCartNum);
            serializer.WriteInt(this.weightWarningItems);
            serializer.WriteBoolean(this.allowSplitBill);
            serializer.WriteInt(this.validationTimeoutSec);
            serializer.WriteBoolean(this.shouldPresentRatePopup);
            serializer.WriteBoolean(this.autoPostAfterAllInterventionsApproved);
            serializer.WriteInt(this.postTicketTimeoutSec);
        }

        ///<summary>
        /// Deserialize method 
        ///</summary>
        ///<param name="deserializer">IDeserializer with the data to deserialize</param>
        public void Deserialize(IDeserializer deserializer)
        {
            // Reads must stay in step with Serialize: for example, maxCartNum is the first int in
            // the stream and postTicketTimeoutSec is the last value.
            this.allowMultipleCarts = deserializer.ReadBoolean();
            this.maxCartNum = deserializer.ReadInt();
            this.weightWarningItems = deserializer.ReadInt();
            this.allowSplitBill = deserializer.ReadBoolean();
            this.validationTimeoutSec = deserializer.ReadInt();
            this.shouldPresentRatePopup = deserializer.ReadBoolean();
            this.autoPostAfterAllInterventionsApproved = deserializer.ReadBoolean();
            this.postTicketTimeoutSec = deserializer.ReadInt();
        }

        /// <summary>
        /// Prints all eight values in declaration order, so the text shows the complete received
        /// state.
        /// </summary>
        public override string ToString()
        {
            return $"{this.GetType().Name} - allowMultipleCarts: {allowMultipleCarts}, maxCartNum: {maxCartNum}, weightWarningItems: {weightWarningItems}, " +
                $"allowSplitBill: {allowSplitBill}, validationTimeoutSec: {validationTimeoutSec}, shouldPresentRatePopup: {shouldPresentRatePopup}, " +
                $"autoPostAfterAllInterventionsApproved: {autoPostAfterAllInterventionsApproved}, postTicketTimeoutSec: {postTicketTimeoutSec}";
        }
        #endregion 
    }
}
