/*
 * Maps linked item error contracts from the model into LinkedItemErrorDto objects, one at a time
 * or as a list. The list overload hands each element to the single overload. The single overload
 * builds a SmartBarcode from the raw barcode and its converted type, then converts the nested
 * linked items with a LinkedItemConverter.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LinkedItemErrorConverter
    {
        private BarcodeTypeConverter barcodeTypeConverter;

        public LinkedItemErrorConverter()
        {
            barcodeTypeConverter = new BarcodeTypeConverter();
        }

        public List<LinkedItemErrorDto> Convert(List<Model.LinkedItemErrorContract> linkedItemErrorContracts)
        {
            // A null list gives null, but an empty list gives an empty list. Null elements are
            // dropped, so [a, null, b] yields two DTOs.
            if (linkedItemErrorContracts == null)
            {
                return null;
            }

            List<LinkedItemErrorDto> linkedItemErrors = new List<LinkedItemErrorDto>();
            foreach (var linkedItemErrorContract in linkedItemErrorContracts)
            {
                LinkedItemErrorDto linkedItemError = Convert(linkedItemErrorContract);
                if (linkedItemError != null)
                {
                    linkedItemErrors.Add(linkedItemError);
                }
            }

            return linkedItemErrors;
        }

        public LinkedItemErrorDto Convert(Model.LinkedItemErrorContract linkedItemContract)
        {
            if (linkedItemContract == null)
            {
                return null;
            }

            // A new LinkedItemConverter is made on every call, while the barcode type converter is
            // created once and shared by the instance.
            return new LinkedItemErrorDto(
                new SmartBarcode(linkedItemContract.barcode, barcodeTypeConverter.Convert(linkedItemContract.barcodeType)),
                linkedItemContract.error, linkedItemContract.description, linkedItemContract.imageName,
                linkedItemContract.errorCode, linkedItemContract.itemId, new LinkedItemConverter().Convert(linkedItemContract.linkedItems));
        }
    }
}
