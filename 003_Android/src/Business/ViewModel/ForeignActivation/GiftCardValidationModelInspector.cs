/*
 * Holds the barcode being validated as a gift card, an activation code and whether it came through
 * the offline item path. The three values are saved and restored in that order.
 */
using com.mivalin.devices.api;

namespace Shared
{
    public class GiftCardValidationModelInspector : BaseLifecycleModelInspector, IGiftCardValidationModelInspector
    {
        public SmartBarcode barcode { get; set; }
        public string activationCode { get; set; }
        public bool offlineItem { get; set; }

        /// <summary>
        /// Resets all three values; GiftCardValidationViewModel calls it before leaving the screen.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            barcode = null;
            activationCode = null;
            offlineItem = false;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializable(barcode, flags);
            serializer.WriteString(activationCode);
            serializer.WriteBoolean(offlineItem);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            barcode = deserializer.ReadDeserializable<SmartBarcode>();
            activationCode = deserializer.ReadString();
            offlineItem = deserializer.ReadBoolean();
        }
    }
}
