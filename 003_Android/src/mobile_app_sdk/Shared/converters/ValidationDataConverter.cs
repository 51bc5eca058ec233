/*
 * Converts validation data, a weight paired with a scale response, between contract and model
 * forms, either singly or as lists. Each single conversion copies the weight and hands the scale
 * response to a ScaleResponseConverter, which in turn maps its error. The list overloads call the
 * single overload for each entry in order. They give null for a null list and leave out entries
 * that convert to null.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationDataConverter
    {
        private ScaleResponseConverter scaleResponseConverter;

        public ValidationDataConverter()
        {
            this.scaleResponseConverter = new ScaleResponseConverter();
        }

        public List<ValidationData> Convert(List<ValidationDataContract> validationDataContracts)
        {
            if (validationDataContracts == null)
            {
                return null;
            }
            List<ValidationData> validationDataList = new List<ValidationData>();
            foreach (var validationDataContract in validationDataContracts)
            {
                // Only a null entry converts to null here; for example, three readings whose
                // middle one is null become a list of two.
                var tempData = Convert(validationDataContract);
                if (tempData != null)
                {
                    validationDataList.Add(tempData);
                }
            }
            return validationDataList;
        }

        public List<ValidationDataContract> Convert(List<ValidationData> validationDataList)
        {
            if (validationDataList == null)
            {
                return null;
            }
            List<ValidationDataContract> validationDataContracts = new List<ValidationDataContract>();
            foreach (var validationData in validationDataList)
            {
                var tempValidationDataContract = Convert(validationData);
                if (tempValidationDataContract != null)
                {
                    validationDataContracts.Add(tempValidationDataContract);
                }
            }
            return validationDataContracts;
        }

        public ValidationData Convert(ValidationDataContract validationDataContract)
        {
            if (validationDataContract == null)
            {
                return null;
            }
            // A null scale response comes back null from the nested converter, so a weight without
            // a scale response still converts.
            return new ValidationData(validationDataContract.weight,
                                      scaleResponseConverter.Convert(validationDataContract.scaleResponse));
        }

        public ValidationDataContract Convert(ValidationData validationData)
        {
            if (validationData == null)
            {
                return null;
            }
            return new ValidationDataContract(validationData.weight,
                                              scaleResponseConverter.Convert(validationData.scaleResponse));
        }
    }
}
