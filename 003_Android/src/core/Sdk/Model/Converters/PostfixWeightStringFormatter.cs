/*
 * Formats weight text with a unit postfix. reformatWeight strips a partly deleted postfix, lets
 * the base formatter handle the digits, then appends a space and the postfix. unformat removes
 * these again.
 */
using System;

namespace Shared.MivaLin.Views.Converters
{
    public class PostfixWeightStringFormatter : SimpleWeightStringFormatter
    {
        protected string postfix;

        public PostfixWeightStringFormatter(int maxCharacters, string postfix) : base(maxCharacters)
        {
            this.postfix = postfix ?? "";
            // Grams get an empty separator, so unformat then skips its trailing-separator step.
            numberDecimalSeparator = UnitOfMeasureUtils.GetUnitOfMeasure() != UnitOfMeasure.Gr ? SmartCurrency.GetNumberDecimalSeparator() : "";
        }

        protected override string reformatWeight(string weight)
        {
            if (weight == null || weight.Length == 0)
                return weight;

            // Looks for the postfix minus its last character. With postfix "kg" and weight "1.5
            // k", the length of 5 gives an index of 5 - 2 - 1 = 2, which leaves "1.". The digit
            // before the space is dropped as well.
            bool containsPostfixChar = postfix.Length > 0 && weight.EndsWith(postfix.Substring(0, postfix.Length - 1), StringComparison.Ordinal);
            int subStringIndex = weight.Length - postfix.Length - 1;
            if (containsPostfixChar && subStringIndex >= 0)
                weight = weight.Substring(0, subStringIndex);

            weight = base.reformatWeight(weight);

            // add postfix
            return weight + " " + postfix;
        }

        public override string unformat(string weight)
        {
            // With separator ",", "1, kg" loses its last three characters to become "1,", then
            // loses the trailing separator to give "1".
            if (weight.ToLower().Contains(postfix.ToLower()))
                weight = weight.Substring(0, weight.Length - postfix.Length - 1);

            if (!string.IsNullOrEmpty(numberDecimalSeparator) && weight.EndsWith(numberDecimalSeparator))
                weight = weight.Remove(weight.Length - numberDecimalSeparator.Length);

            return weight;
        }

        protected override int getMaxCharacters()
        {
            return maxCharacters;
        }
    }
}
