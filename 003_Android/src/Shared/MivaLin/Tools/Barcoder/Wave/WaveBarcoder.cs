/*
 * Encodes a store id and a wave id as one barcode. Each id is padded to five digits, the two are
 * joined, and the result is placed between the 211 prefix and suffix.
 */
namespace Shared.MivaLin.Tools.Barcoder.Wave
{
    public class WaveBarcoder : BarcoderBase, IWaveBarcoder
    {
        private const string prefix = "211";
        private const string suffix = "211";

        private const int storeIdLength = 5;
        private const int waveIdLength = 5;

        public string generate(long storeId, long waveId)
        {
            var storeIdString = wrapZeros(storeId.ToString(), storeIdLength);
            var waveIdString = wrapZeros(waveId.ToString(), waveIdLength);
            // Store 12 and wave 345 give 0001200345, so the barcode is 2110001200345211; an id
            // longer than five digits is not shortened.
            var value = storeIdString + waveIdString;

            return generate(value);
        }


        protected override string getPrefix()
        {
            return prefix;
        }

        protected override string getSuffix()
        {
            return suffix;
        }

        protected override int getValueLength()
        {
            return (storeIdLength + waveIdLength);
        }
    }
}
