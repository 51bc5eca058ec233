namespace Shared
{
    public class OrderLookupRequest
    {
        /// <summary>
        /// Id of the device whose active order is looked up
        /// </summary>
        public long? deviceId { get; set; }

        public long? orderId { get; set; }

        public long? storeId { get; set; }

        public string cartBarcode { get; set; }

        public OrderLookupRequest() { }

        public OrderLookupRequest(long? deviceId, long? orderId)
        {
            this.deviceId = deviceId;
            this.orderId = orderId;
        }
    }
}
