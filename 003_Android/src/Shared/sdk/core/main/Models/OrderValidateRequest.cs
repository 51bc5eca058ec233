/*
 * Request for validating an order that bundles the order id, the scanned barcode, the cart number
 * and a reValidate flag. The constructor sets all four values.
 */
namespace Shared
{
    public class OrderValidateRequest
    {
        public long orderId { get; set; }
        public string scannedBarcode { get; set; }
        public int cartNumber { get; set; }
        public bool reValidate;

        public OrderValidateRequest(long orderId, string scannedBarcode, int cartNumber, bool reValidate)
        {
            this.orderId = orderId;
            this.scannedBarcode = scannedBarcode;
            this.cartNumber = cartNumber;
            this.reValidate = reValidate;
        }
    }
}
