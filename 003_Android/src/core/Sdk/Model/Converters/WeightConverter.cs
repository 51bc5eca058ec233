
/*
 * Converts weights between grams, kilograms and pounds with two factors. ConvertForDisplay chooses
 * the target from the configured unit and delegates to a ConvertTo method, falling back to grams.
 * ConvertForService always returns grams. In the ConvertTo methods, an unrecognized source unit
 * returns the value unchanged.
 */
namespace Shared.MivaLin.Views.Converters
{
    public class WeightConverter
    {
        private const double grToKgMultiplier = 1000.0;
        /// <summary>
        /// Pounds per gram, so converting grams to pounds multiplies by it and converting pounds to
        /// grams divides by it.
        /// </summary>
        private const double grToLbMultiplier = 0.00220462262;

        public double ConvertForDisplay(double value, UnitOfMeasure configUom, UnitOfMeasure valueUom = UnitOfMeasure.Gr)
        {
            return configUom switch
            {
                UnitOfMeasure.Gr => ConvertToGr(value, valueUom),
                UnitOfMeasure.Kg => ConvertToKg(value, valueUom),
                UnitOfMeasure.Lb => ConvertToLb(value, valueUom),
                _ => ConvertToGr(value, valueUom),
            };
        }

        /// <summary>
        /// Here the unit comes before the value, unlike the other methods. Any unit other than Gr
        /// or Lb counts as kilograms, so 1.5 kg gives 1500 g and 2 lb gives about 907.18 g.
        /// </summary>
        public double ConvertForService(UnitOfMeasure uom, double value)
        {
            if (uom == UnitOfMeasure.Gr)
                return value;
            if (uom == UnitOfMeasure.Lb)
                return value / grToLbMultiplier;
            return value * grToKgMultiplier;
        }

        public double ConvertToKg(double value, UnitOfMeasure valueUom)
        {
            return valueUom switch
            {
                UnitOfMeasure.Gr => value / grToKgMultiplier,
                UnitOfMeasure.Kg => value,
                UnitOfMeasure.Lb => (value / grToLbMultiplier) / grToKgMultiplier,
                _ => value,
            };
        }

        public double ConvertToGr(double value, UnitOfMeasure valueUom)
        {
            return valueUom switch
            {
                UnitOfMeasure.Gr => value,
                UnitOfMeasure.Kg => value * grToKgMultiplier,
                UnitOfMeasure.Lb => value / grToLbMultiplier,
                _ => value,
            };
        }

        /// <summary>
        /// Kilograms pass through grams first: 1 kg becomes 1000 g, which is about 2.2046 lb.
        /// </summary>
        public double ConvertToLb(double value, UnitOfMeasure valueUom)
        {
            return valueUom switch
            {
                UnitOfMeasure.Gr => value * grToLbMultiplier,
                UnitOfMeasure.Kg => value * grToKgMultiplier * grToLbMultiplier,
                UnitOfMeasure.Lb => value,
                _ => value,
            };
        }
    }
}
