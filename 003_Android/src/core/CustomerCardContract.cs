/*
 * Data contract pairing a customer ID, a scanned customer ID and a shopper.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class CustomerCardContract
    {
        public string customerId { get; set; }
        public string scannedCustomerId { get; set; }
        public ShopperContract shopper { get; set; }
    }
}
