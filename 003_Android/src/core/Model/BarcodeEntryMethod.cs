/*
 * Defines how a barcode was entered (action and reason) with binary serialization, and the
 * immutable parameter bundle built around one barcode.
 */
using com.mivalin.devices.api;

namespace Shared.MivaLin.Model
{
    public class BarcodeEntryMethod : ISerializable, IDeserializable<BarcodeEntryMethod>
    {
        public BarcodeEntryAction action { get; set; }
        public BarcodeEntryReason reason { get; set; }

        /// <summary>
        /// A call with no arguments binds to this constructor rather than the one below, so action
        /// and reason keep their enum defaults, not SCANNED and ORDER.
        /// </summary>
        public BarcodeEntryMethod() { }

        public BarcodeEntryMethod(BarcodeEntryAction action = BarcodeEntryAction.SCANNED, BarcodeEntryReason reason = BarcodeEntryReason.ORDER)
        {
            this.action = action;
            this.reason = reason;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // Deserialize must read the same two enums in this same order.
            serializer.WriteEnum(action);
            serializer.WriteEnum(reason);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            action = deserializer.ReadEnum<BarcodeEntryAction>();
            reason = deserializer.ReadEnum<BarcodeEntryReason>();
        }
    }

    public class BarcodeParameters
    {
        public SmartBarcode barcode { get; private set; }
        public long? scannedItemId { get; private set; }
        public BarcodeEntryMethod entryMethod { get; private set; }
        public int quantity { get; private set; }

        /// <summary>
        /// Quantity defaults to 1 and scannedItemId to null when they are omitted.
        /// </summary>
        public BarcodeParameters(SmartBarcode barcode, BarcodeEntryMethod entryMethod, int quantity = 1, long? scannedItemId = null)
        {
            this.barcode = barcode;
            this.scannedItemId = scannedItemId;
            this.entryMethod = entryMethod;
            this.quantity = quantity;
        }
    }
}
