/*
 * Item error record that also carries a list of linked items, serialized after the base error
 * fields.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared
{
    public class LinkedItemErrorDto : ItemErrorDto, ISerializable, IDeserializable<LinkedItemErrorDto>
    {
        public List<LinkedItem> linkedItems { get; set; }

        public LinkedItemErrorDto()
        {
        }

        public LinkedItemErrorDto(SmartBarcode barcode, string error, string description, string imageName, int errorCode, string itemId, List<LinkedItem> linkedItems) 
            : base(barcode, error, description, imageName, errorCode , itemId)
        {
            this.linkedItems = linkedItems;
        }

        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            // The list is written as an array after the base fields, and Deserialize wraps that
            // array in a new List at the same position.
            serializer.WriteSerializableArray(linkedItems?.ToArray(), flags);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            linkedItems = new List<LinkedItem>(deserializer.ReadDeserializableArray<LinkedItem>());
        }
    }
}
