/*
 * Cleans a typed weight string down to digits and the app's decimal separator, and converts it
 * back to the current culture's separator for parsing. The base format method trims to
 * maxCharacters and calls reformatWeight after each step.
 */
using System.Text.RegularExpressions;

namespace Shared.MivaLin.Views.Converters
{
    public class SimpleWeightStringFormatter : BaseWeightStringFormatter
    {
        protected int maxCharacters;
        protected string numberDecimalSeparator;

        public SimpleWeightStringFormatter(int maxCharacters)
        {
            this.maxCharacters = maxCharacters;
            numberDecimalSeparator = SmartCurrency.GetNumberDecimalSeparator();
        }

        protected override int getMaxCharacters()
        {
            return maxCharacters;
        }

        protected override string reformatWeight(string weight)
        {
            // Either a typed dot or a typed comma becomes the separator, so both keys work.
            weight = weight.Replace(".", numberDecimalSeparator);
            weight = weight.Replace(",", numberDecimalSeparator);
            weight = Regex.Replace(weight, @"[^\d" + numberDecimalSeparator + "]", "");

            if (weight.Length == 0)
                return weight;

            if (!string.IsNullOrEmpty(numberDecimalSeparator))
            {
                if (weight.Equals(numberDecimalSeparator))
                {
                    // A lone separator gets a leading zero, so "." becomes "0.".
                    weight = "0" + numberDecimalSeparator;
                }
                else if (weight.EndsWith(numberDecimalSeparator))
                {
                    var numberSplits = weight.Split(numberDecimalSeparator);

                    // More than two parts means a second separator was just typed: "1.2." splits
                    // into three parts, so that trailing separator is dropped, while "1." splits
                    // into two and is kept.
                    if (numberSplits.Length > 2)
                        weight = weight.Remove(weight.Length - numberDecimalSeparator.Length);
                }
                else if (weight.Contains(numberDecimalSeparator))
                {
                    var decimalSeparatorIndex = weight.LastIndexOf(numberDecimalSeparator);
                    // Caps decimals at three digits: for "1.23456" the index is 1 and the length
                    // drops from 7 to 5, giving "1.234".
                    while (decimalSeparatorIndex < weight.Length - 4)
                        weight = weight.Substring(0, weight.Length - 1);
                }
            }

            return weight;
        }

        public override string unformat(string weight)
        {
            if (!string.IsNullOrEmpty(numberDecimalSeparator))
            {
                if (weight.EndsWith(numberDecimalSeparator))
                    weight = weight.Remove(weight.Length - numberDecimalSeparator.Length);

                if (weight.Contains(numberDecimalSeparator))
                {
                    // Swaps the app separator for the culture's one so standard number parsing of
                    // the result accepts it.
                    string regionalDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    weight = weight.Replace(numberDecimalSeparator, regionalDecimalSeparator);
                }
            }

            return weight;
        }
    }
}
