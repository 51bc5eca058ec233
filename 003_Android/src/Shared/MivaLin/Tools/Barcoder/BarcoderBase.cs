/*
 * Builds and checks fixed-layout barcodes made of a prefix, a zero-padded value and a suffix, all
 * supplied by subclasses. generate pads the value and joins the three parts, and isValidBarcode
 * checks the same layout.
 */
using System;

namespace Shared.MivaLin.Tools.Barcoder
{
    public abstract class BarcoderBase
    {
        // Abstract Methods
        protected abstract string getPrefix();
        protected abstract string getSuffix();
        protected abstract int getValueLength();


        protected string generate(string value)
        {
            value = wrapZeros(value, getValueLength());
            return getPrefix() + value + getSuffix();
        }

        protected string wrapZeros(string value, int length)
        {
            // Pads on the left only; a value already longer than length comes back unchanged, so
            // its barcode fails the length check in isValidBarcode.
            while (value.Length < length)
            {
                value = "0" + value;
            }
            return value;
        }

        public bool isValidBarcode(string barcode)
        {
            var prefix = getPrefix();
            var suffix = getSuffix();
            var valueLength = getValueLength();
            var length = prefix.Length + valueLength + suffix.Length;

            // Only the prefix, the suffix and the total length are checked, not the characters
            // between them.
            return (
                barcode.StartsWith(prefix) &&
                barcode.EndsWith(suffix) &&
                barcode.Length == length
            );
        }
    }
}
