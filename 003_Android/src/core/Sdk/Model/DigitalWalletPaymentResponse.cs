/*
 * Response carrying a QR code link and a deep link for a digital wallet payment.
 */
namespace Shared.MivaLin.Model
{
    public class DigitalWalletPaymentResponse : BaseResponse
    {
        public string qrCodeLink { get; set; }
        public string deepLink { get; set; }
    }
}
