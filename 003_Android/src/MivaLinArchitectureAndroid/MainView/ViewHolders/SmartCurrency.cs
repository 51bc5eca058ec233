/*
 * Parses and formats money and decimal numbers with one shared NumberFormatInfo, built from
 * CultureUtils' culture plus an optional currency-symbol override. The format is created lazily on
 * first use and cached in a static field, and updateInfo or the setter replace it. Every extension
 * method here reads the current value, so a culture change needs updateInfo before further
 * formatting. SmartDecimalParse reconciles input typed with the device culture's separator against
 * the app format.
 */
using System;
using System.Globalization;

namespace Shared.MivaLin.Views.Converters
{
    public static class SmartCurrency
    {
        private static NumberFormatInfo _numberFormatInfo;
        public static NumberFormatInfo numberFormatInfo {
            get {
                if (_numberFormatInfo == null) {
                    _numberFormatInfo = getCultureInfo();
                }
                return _numberFormatInfo;
            }
            set {
                _numberFormatInfo = value;
            }
        }

        /// <summary>
        /// Parses with the app format first, and a TryParse failure leaves 0. If the input and the
        /// result both look decimal, or neither does, that value stands; otherwise the separator is
        /// taken as misread. Example: with an app format using ',' for decimals and '.' for groups
        /// and a device using '.', the input '2.50' parses as 250. The check disagrees, '.' is
        /// swapped for ',', and '2,50' parses as 2.50.
        /// </summary>
        public static decimal SmartDecimalParse(this string value) {
            decimal.TryParse(value, NumberStyles.Currency, numberFormatInfo, out decimal returnValue);
            var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            var numberDecimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            
            var valueHasDecimals = value.Contains(".") || value.Contains(decimalSeparator) || value.Contains(numberDecimalSeparator);
            // returnValue.ToString() uses the device culture, which is why both '.' and the app
            // separator are checked.
            var returnValueHasDecimals = returnValue.ToString().Contains(".") || returnValue.ToString().Contains(numberDecimalSeparator);
            
            if (returnValueHasDecimals == valueHasDecimals) {
                return returnValue;
            }
            
            if (value.Contains(numberDecimalSeparator))
            {
                var components = returnValue.ToString("0.00", CultureInfo.InvariantCulture).Split(numberDecimalSeparator[0]);
                if (components.Length <= 1) {
                    return returnValue;
                }
                
                Double.TryParse(components[1], out double fractionalPrice);
                if (fractionalPrice == 0) {
                    return returnValue;
                }
                
            }
            else if (value.Contains(decimalSeparator)) {
                // The rewritten text contains the app separator, so the recursive call either
                // agrees or lands in the first branch; it recurses at most once.
                value = value.Replace(decimalSeparator, numberDecimalSeparator);
                return value.SmartDecimalParse();
            }
            else if (value.Contains(".")) {
                value = value.Replace(".", numberDecimalSeparator);
                return value.SmartDecimalParse();
            }
            
            return returnValue;
        }
        
        public static string SmartParseCurrencyString(this string value) {
            // Text already carrying the symbol is treated as formatted and returned untouched.
            // Otherwise it is parsed and re-rendered with two decimals.
            if (value.Contains(numberFormatInfo.CurrencySymbol))
            {
                return value;
            }

            return value.SmartDecimalParse().SmartDecimalToCurrencyString();
        }
        
        public static string SmartDecimalToCurrencyString(this decimal value) {
            return value.ToString("C2", numberFormatInfo);
        }

        public static string SmartDoubleToString(this double value, int decimalLength = 2) {
            // string.Format uses the device culture, so the result may already hold ','. Only a
            // '.' is swapped for the app separator; for example, 1.5 with app ',' gives '1,50'.
            var doubleVal = string.Format("{0:F" + decimalLength.ToString() + "}", value);
            var decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            
            if (doubleVal.Contains("."))
            {
                doubleVal = doubleVal.Replace(".", decimalSeparator);
            }
            
            return doubleVal;
        }

        public static string GetNumberDecimalSeparator() {
            return numberFormatInfo.NumberDecimalSeparator;
        }
        
        public static void updateInfo()
        {
            numberFormatInfo = getCultureInfo();
        }

        private static NumberFormatInfo getCultureInfo()
        {
            string culture = CultureUtils.GetCulture();
            string currencyOverride = CultureUtils.getCurrencySymbolOverride(culture);
            NumberFormatInfo info = CultureUtils.GetCultureInfo(culture).NumberFormat;
            // The override replaces only the symbol; separators and patterns still come from the
            // culture.
            if (!string.IsNullOrEmpty(currencyOverride))
            {
                info.CurrencySymbol = currencyOverride;
            }
            return info;
        }
    }
    
}
