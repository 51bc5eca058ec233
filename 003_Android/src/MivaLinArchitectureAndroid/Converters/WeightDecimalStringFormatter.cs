/*
 * Formats a weight being typed as a decimal string with three fractional digits, so that digits
 * fill from the right. For example, typing 5, 1, 2, 3, 4 gives "0.005", "0.051", "0.512", "5.123"
 * and then "51.234". Deleting a character moves the digits back the other way. The base formatter
 * calls getMaxCharacters and reformatWeight.
 */
using System.Text;

namespace Shared.MivaLin.Views.Converters
{
    public class WeightDecimalStringFormatter : BaseWeightStringFormatter
    {
        private int maxCharacters;

        public WeightDecimalStringFormatter(int maxCharacters)
        {
            this.maxCharacters = maxCharacters;
        }

        protected override int getMaxCharacters()
        {
            // The limit is one more than the constructor value, which matches the "." that
            // reformatWeight inserts.
            return maxCharacters + 1;
        }

        protected override string reformatWeight(string weight)
        {
            int weightDecimalStringFormatterTotalDigits = 4;
            if (weight.Contains(".") == true && weight.Length != 2)
            {
                // With at most three digits present, such as after a deletion turns "5.123" into
                // "5.12", the digits are padded back out to "0.512".
                if (weight.Length < weightDecimalStringFormatterTotalDigits + 1)
                {
                    weight = addLeadingZeroes(weight);
                }
                else
                {
                    weight = weight.Replace(".", "");
                    // Once the point is removed, five or more digits with no leading zero keep
                    // three decimals. For example, "51234" has the point inserted at 5-3=2 and
                    // becomes "51.234".
                    if (weight.Length > weightDecimalStringFormatterTotalDigits && weight[0] != '0')
                    {
                        StringBuilder str = new StringBuilder(weight);
                        str.Insert(weight.Length - (weightDecimalStringFormatterTotalDigits - 1), ".");
                        weight = str.ToString();
                    }
                    else
                    {
                        // A leading zero is dropped and the point goes after the first digit, so
                        // "00051" becomes "0.051".
                        if (weight[0] == '0')
                        {
                            weight = weight.Remove(0, 1);
                        }
                        StringBuilder str = new StringBuilder(weight);
                        str.Insert(1, ".");
                        weight = str.ToString();
                    }
                }
            }
            else
            {
                // A first single digit "5" becomes "0.005". A two-character value containing a
                // point, or any value without a point, is returned unchanged.
                weight = weight.Length == 1 ? "0.00" + weight : weight;
            }

            return weight;
        }

        private string addLeadingZeroes(string text)
        {
            string txt = text;
            txt = txt.Replace(".", "");
            // Each pass removes the point, prepends a zero and puts the point after the first
            // digit. This repeats until the form is d.ddd, so "0.5" becomes "0.05" and then
            // "0.005".
            while (txt.Length != 5)
            {
                StringBuilder str = new StringBuilder(txt.Replace(".", ""));
                str.Insert(0, "0");
                str.Insert(1, ".");
                txt = str.ToString();
            }
            return txt;
        }
    }
}
