/*
 * Encodes an order id as a barcode between the fixed 707 prefix and suffix, with the id padded to
 * ten digits.
 */
namespace Shared.MivaLin.Tools.Barcoder
{
    public class OrderRecoveryBarcoder : BarcoderBase, IOrderRecoveryBarcoder
    {
        // first character is always 7
        private const string prefix = "707";

        // final character is always 7
        private const string suffix = "707";
        private const int orderIdLength = 10;

        public string generate(long orderId)
        {
            // For example, order 42 becomes 0000000042, which gives 7070000000042707, 16
            // characters long.
            var orderIdString = orderId.ToString();
            return this.generate(orderIdString);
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
            return orderIdLength;
        }
    }
}
