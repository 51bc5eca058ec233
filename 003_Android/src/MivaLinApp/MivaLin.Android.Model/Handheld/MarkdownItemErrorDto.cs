/*
 * Item error data type that adds nothing to ItemErrorDto; the full constructor passes every value
 * to the base, and the empty one leaves them unset.
 */
using com.mivalin.devices.api;

namespace Shared
{
    public class MarkdownItemErrorDto : ItemErrorDto, ISerializable, IDeserializable<MarkdownItemErrorDto>
    {
        public MarkdownItemErrorDto(SmartBarcode barcode, string error, string description, string imageName, int errorCode, string itemId): base(barcode, error, description, imageName, errorCode, itemId){}

        public MarkdownItemErrorDto(){}
    }
}
