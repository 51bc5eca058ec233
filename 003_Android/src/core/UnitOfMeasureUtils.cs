/*
 * Picks unit-of-measure labels and formats weights for display, based on the weight unit in the
 * app configuration. Kg is the default when that unit is missing.
 */
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Model;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
    public class UnitOfMeasureUtils
    {
        /// <summary>
        /// The value's unit matters only when the selected unit is Gr. A Gr value gives "uom_gr",
        /// while a Kg value gives "uom_kg". A selected Lb always gives "uom_lb".
        /// </summary>
        public static string GetUomStringResourceKey(UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            UnitOfMeasure selectedUom = GetUnitOfMeasure();

            if (selectedUom == UnitOfMeasure.Gr && valueUom == UnitOfMeasure.Gr)
            {
                return "uom_gr";
            }
            
            if(selectedUom == UnitOfMeasure.Lb)
            {
                return "uom_lb";
            }

            return "uom_kg";
        }  
        
        public static string GetFormattableWeightWithUomString(UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            string uomString =  LanguageUtils.LocalizedString(GetUomStringResourceKey(valueUom));
            string formattableString = LanguageUtils.LocalizedString("formattableWeight");

            // If the localized template has no "{uom}" placeholder, it is returned unchanged.
            if(formattableString.Contains("{uom}"))
            {
                formattableString = formattableString.Replace("{uom}", uomString);
            }
            return formattableString;
        }

        public static string GetPerUomStringShort(UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
                       
            string uomString = LanguageUtils.LocalizedString(GetUomStringResourceKey(valueUom));
            // The localized "perWeightUnit" string must contain a {0} slot for the unit label.
            return string.Format(LanguageUtils.LocalizedString("perWeightUnit"), uomString);
        }
        public static string GetScannedItemDisplayableWeight(ScannedItem scannedItem)
        {
            // Scanned item weights are treated as kilograms.
            return GetDisplayableWeight(scannedItem.weight, UnitOfMeasure.Kg);
        }

        public static string GetDisplayableWeight(double value, UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            UnitOfMeasure selectedUom = GetUnitOfMeasure();

            WeightConverter weightConverter = new WeightConverter();
            
            // The shift is passed to SmartDoubleToString. It is 3 for Kg or Lb and 0 for Gr.
            int pShift = 3;

            if (selectedUom == UnitOfMeasure.Gr)
            {
                pShift = pShift - 3;
            }

            double convertedValue = weightConverter.ConvertForDisplay(value, selectedUom, valueUom);

            return SmartCurrency.SmartDoubleToString(convertedValue, pShift);
        }        

        public static UnitOfMeasure GetUnitOfMeasure()
        {
            return SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration()?.generalConfiguration?.weightUnitOfMeasure ?? UnitOfMeasure.Kg;
        }
    }
}
