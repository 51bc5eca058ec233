/*
 * Item error record extended with the barcode that was scanned and an activation barcode.
 * GiftCardValidationViewModel removes an entry from the online error list by matching its barcode
 * after a successful validation.
 */
using com.mivalin.devices.api;
 namespace Shared
{
    public class OnlineItemErrorDto : ItemErrorDto, ISerializable, IDeserializable<OnlineItemErrorDto>
    {
        public string scannedBarcode { get; set; }
        public string activationBarcode { get; set; }

        public OnlineItemErrorDto()
        {
            
        }

        public OnlineItemErrorDto(SmartBarcode barcode, string error, string description, string imageName, int errorCode, string itemId, string scannedBarcode, string activationBarcode) 
            : base(barcode, error, description, imageName, errorCode, itemId)
        {
            this.scannedBarcode = scannedBarcode;
            this.activationBarcode = activationBarcode;
        }

        /// <summary>
        /// The two strings follow the base fields, scannedBarcode first; Deserialize must keep that
        /// order.
        /// </summary>
        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteString(scannedBarcode);
            serializer.WriteString(activationBarcode);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            scannedBarcode = deserializer.ReadString();
            activationBarcode = deserializer.ReadString();
        }
    }
}
