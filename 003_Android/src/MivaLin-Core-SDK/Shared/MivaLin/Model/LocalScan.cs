/*
 * Holds one scanned item as its barcode, quantity and weight.
 */
namespace Shared
{
    public class LocalScan
    {
        public int quantity { get; set; }
        public string barcode { get; set; }

        public double weight { get; set; }

    }

}
