/*
 * Converts item errors between contract objects and DTOs; on the DTO side, the barcode and barcode
 * type are combined into a SmartBarcode. Incoming lists are sorted by runtime type. Linked and
 * online errors go to their own converters, markdown errors are built inline as
 * MarkdownItemErrorDto, and everything else becomes a plain ItemErrorDto through the single-item
 * overload. Outgoing conversion always goes through the single-item overload and produces plain
 * ItemErrorContract objects.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemErrorConverter
    {
        private LinkedItemErrorConverter linkedItemErrorConverter;
        private OnlineItemErrorConverter onlineItemErrorConverter;
        private BarcodeTypeConverter barcodeTypeConverter;

        public ItemErrorConverter()
        {
            this.linkedItemErrorConverter = new LinkedItemErrorConverter();
            this.onlineItemErrorConverter = new OnlineItemErrorConverter();
            this.barcodeTypeConverter = new BarcodeTypeConverter();
        }

        public List<ItemErrorDto> Convert(
            List<ItemErrorContract> itemErrorContracts
        )
        {

            // Both a null list and an empty list give null here, whereas the reverse list overload
            // returns an empty list for empty input; for example, [] becomes null.
            if(itemErrorContracts == null || itemErrorContracts.Count == 0)
            {
                return null;
            }
            List<ItemErrorDto> itemErrorDtoList = new List<ItemErrorDto>();
            foreach (ItemErrorContract itemErrorContract in itemErrorContracts)
            {
                ItemErrorDto itemErrorDto;

                // The type tests run in order and the first match wins. A contract type that
                // matches none of them falls through to the plain overload and keeps only the
                // shared fields.
                if (itemErrorContract is LinkedItemErrorContract linkedItemErrorContract)
                {
                    itemErrorDto = linkedItemErrorConverter.Convert(linkedItemErrorContract);
                }
                else if (itemErrorContract is OnlineItemErrorContract onlineItemErrorContract)
                {
                    itemErrorDto = onlineItemErrorConverter.Convert(onlineItemErrorContract);
                }
                else if (itemErrorContract is MarkdownItemErrorContract markdownItemErrorContract)
                {
                    // The markdown branch copies the same shared fields as the plain overload but
                    // wraps them in a MarkdownItemErrorDto, with the barcode type converted into
                    // the SmartBarcode.
                    itemErrorDto = new MarkdownItemErrorDto(new SmartBarcode(
                                                                 markdownItemErrorContract.barcode,
                                                                 barcodeTypeConverter.Convert(markdownItemErrorContract.barcodeType)),
                                                            markdownItemErrorContract.error,
                                                            markdownItemErrorContract.description,
                                                            markdownItemErrorContract.imageName,
                                                            markdownItemErrorContract.errorCode,
                                                            markdownItemErrorContract.itemId);
                }
                else
                {
                    itemErrorDto = Convert(itemErrorContract);
                }
                
                // An entry is left out when its conversion gives null; for example, a null element
                // matches no type test and returns null from the plain overload.
                if (itemErrorDto != null)
                {
                    itemErrorDtoList.Add(itemErrorDto); 
                }
            }
            return itemErrorDtoList;
        }

        public List<ItemErrorContract> Convert(
            List<ItemErrorDto> itemErrors
        )
        {
            if (itemErrors == null)
            {
                return null;
            }
            List<ItemErrorContract> itemErrorContracts = new List<ItemErrorContract>();
            foreach (ItemErrorDto itemErrorDto in itemErrors)
            {
                ItemErrorContract itemErrorContract = Convert(itemErrorDto);
                if (itemErrorContract != null)
                {
                    itemErrorContracts.Add(itemErrorContract);
                }
            }
            return itemErrorContracts;
        }
        
        

        public ItemErrorDto Convert(ItemErrorContract itemErrorContract)
        {
            if (itemErrorContract == null)
            {
                return null;
            }
            // Named arguments tie each value to its parameter, so reordering the ItemErrorDto
            // constructor parameters would not change this mapping.
            return new ItemErrorDto(
                barcode: new SmartBarcode(
                    itemErrorContract.barcode,
                    barcodeTypeConverter.Convert(itemErrorContract.barcodeType)
                ),
                error: itemErrorContract.error,
                description: itemErrorContract.description,
                imageName: itemErrorContract.imageName,
                errorCode: itemErrorContract.errorCode,
                itemId: itemErrorContract.itemId
            );
        }

        public ItemErrorContract Convert(ItemErrorDto itemError)
        {
            if (itemError == null)
            {
                return null;
            }
            // The barcode must not be null: its Data and BarcodeType are read directly, and a null
            // barcode throws a NullReferenceException.
            return new ItemErrorContract(
                barcode: itemError.barcode.Data,
                barcodeType: barcodeTypeConverter.Convert(itemError.barcode.BarcodeType),
                error: itemError.error,
                description: itemError.description,
                imageName: itemError.imageName,
                errorCode: itemError.errorCode,
                itemId: itemError.itemId
            );
        }
    }
}
