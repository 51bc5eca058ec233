/*
 * Holds one payment record for an order: authorization number, token and amount, all set at
 * construction and writable afterward.
 */
namespace Shared.MivaLin.Model
{
    public class Payment
    {
        public long orderId { get; set; }

        public string paymentAuthNo { get; set; }

        public string paymentToken { get; set; }

        public double amount { get; set; }

        public Payment(long orderId, string paymentAuthNo, string paymentToken, double amount)
        {
            this.orderId = orderId;
            this.paymentAuthNo = paymentAuthNo;
            this.paymentToken = paymentToken;
            this.amount = amount;
        }
    }
}
