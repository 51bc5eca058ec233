namespace Shared.MivaLin.Contracts.Requests
{
    public class OrderScanRequest
    {
        /// <summary>
        /// Scanned barcode
        /// </summary>
        public string barcode { get; }

        /// <summary>
        /// Custom running device id that may had been registered to backend
        /// </summary>
        public long deviceId { get; }

        public OrderScanRequest(string barcode, long deviceId)
        {
            this.barcode = barcode;
            this.deviceId = deviceId;
        }
    }
}
