/*
 * Works out the character ranges of the currency symbol, the whole-number price and the two
 * decimal digits inside an already formatted currency string, so the parts can be styled
 * separately. Only the text length, the symbol length and whether the symbol leads are kept. The
 * ranges therefore assume the text follows the given format and ends its number with exactly two
 * decimals.
 */
using System.Globalization;
using Android.Views;
using Android.Widget;

namespace Shared.MivaLin.Views.Converters
{
    public class SmartCurrencyString
    {
        private int currencyLength;
        /// <summary>
        /// When false, the decimals are not split out: they get an empty (0,0) range and the price
        /// range runs up to the symbol.
        /// </summary>
        private bool shouldResizeDecimal;
        private int length;
        private bool isLeft;

        public SmartCurrencyString(string text, bool shouldResizeDecimal, NumberFormatInfo numberFormatInfo) {
            this.currencyLength = numberFormatInfo.CurrencySymbol.Length;
            this.shouldResizeDecimal = shouldResizeDecimal;
            this.length = text.Length;
            this.isLeft = isStartsWithSymbol(numberFormatInfo.CurrencyPositivePattern);
        }

        public SmartRange GetPriceRange()
        {
            if (isLeft)
            {
                return LeftGetPriceRange();
            }
            else
            {
                return RightGetPriceRange();
            }
        }

        public SmartRange GetDecimalRange()
        {
            if (isLeft)
            {
                return LeftGetDecimalRange();
            }
            else
            {
                return RightGetDecimalRange();
            }
        }

        public SmartRange GetSymbolRange()
        {
            if (isLeft)
            {
                return LeftGetSymbolRange();
            }
            else
            {
                return RightGetSymbolRange();
            }
        }

        // 0 = $2.34, 2 = $ 2.34 (both have $ to LEFT)  Else $ is to the right
        private bool isStartsWithSymbol(int pattern) {
            if (pattern == 0 || pattern == 2)
            {
                return true;
            }
            
            return false;
        }
        
        private SmartRange RightGetPriceRange() {
            // Each range is built from a start index and a character count. For '2,34 €' (length
            // 6, symbol 1) with resizing, the price is (0,2), covering '2,'; the decimals are
            // (2,2), covering '34'; and the symbol is (5,1). The 3 subtracted covers the two
            // digits and the space before the symbol.
            return shouldResizeDecimal ? new SmartRange(0, length - this.currencyLength - 3) : new SmartRange(0, length - this.currencyLength);
        }
        
        private SmartRange RightGetDecimalRange() {
            return shouldResizeDecimal ? new SmartRange(length - this.currencyLength - 3, 2) : new SmartRange(0,0);
        }
        
        private SmartRange RightGetSymbolRange() {
            return new SmartRange(length - this.currencyLength, this.currencyLength);
        }
        
        private SmartRange LeftGetPriceRange() {
            // For '$2.34' (length 5) with resizing, the symbol is (0,1), the price is (1,2),
            // covering '2.', and the decimals are (3,2), covering '34'. With pattern 2, the price
            // range also takes in the space after the symbol.
            return shouldResizeDecimal ? new SmartRange(this.currencyLength, length - this.currencyLength - 2) : new SmartRange(this.currencyLength, length - this.currencyLength);
        }
        
        private SmartRange LeftGetDecimalRange() {
            return shouldResizeDecimal ? new SmartRange(length - 2, 2) : new SmartRange(0,0);
        }
        
        private SmartRange LeftGetSymbolRange() {
            return new SmartRange(0, this.currencyLength);
        }
    }
}
