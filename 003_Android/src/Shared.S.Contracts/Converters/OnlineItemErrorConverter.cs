/*
 * Converts online item error contracts into OnlineItemErrorDto objects. The raw barcode string and
 * its converted barcode type are combined into a SmartBarcode. The other error fields are copied
 * as they are.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class OnlineItemErrorConverter {

        private BarcodeTypeConverter barcodeTypeConverter;

        public OnlineItemErrorConverter() {
            barcodeTypeConverter = new BarcodeTypeConverter();
        }

        public List<OnlineItemErrorDto> Convert(List<OnlineItemErrorContract> onlineItemErrorContracts) {
            // A null list gives null; a non-null list returns only the elements that converted to
            // a non-null value.
            if (onlineItemErrorContracts == null) {
                return null;
            }

            var onlineItemErrorDtos = new List<OnlineItemErrorDto>();
            foreach (var onlineItemErrorContractItem in onlineItemErrorContracts) {
                var onlineItemErrorContract = Convert(onlineItemErrorContractItem);
                if (onlineItemErrorContract != null) {
                    onlineItemErrorDtos.Add(onlineItemErrorContract);
                }
            }

            return onlineItemErrorDtos;
        }

        public OnlineItemErrorDto Convert(OnlineItemErrorContract onlineItemContract) {
            if (onlineItemContract == null) {
                return null;
            }

            // The barcode type is translated by a BarcodeTypeConverter created once in the
            // constructor; error text, description, image name, error code, item id, scanned
            // barcode and activation barcode pass through unchanged.
            return new OnlineItemErrorDto(
                new SmartBarcode(onlineItemContract.barcode,
                    barcodeTypeConverter.Convert(onlineItemContract.barcodeType)),
                onlineItemContract.error, onlineItemContract.description, onlineItemContract.imageName, onlineItemContract.errorCode, onlineItemContract.itemId, onlineItemContract.scannedBarcode, onlineItemContract.activationBarcode);
        }
    }
}
