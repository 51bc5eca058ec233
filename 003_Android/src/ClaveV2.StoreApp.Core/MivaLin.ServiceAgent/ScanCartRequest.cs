namespace Shared
{
    public class ScanCartRequest
    {
        /// <summary>
        /// Scanned barcode of the cart
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// What to do with the cart in the order (swap, add or remove)
        /// </summary>
        public ScanCartAction action { get; set; }

        public ScanCartRequest(string barcode)
        {
            this.barcode = barcode;
        }

        public ScanCartRequest(string barcode, ScanCartAction action)
        {
            this.barcode = barcode;
            this.action = action;
        }
    }
}
