namespace Shared
{
    public class BaseOrderRequest
    {
        /// <summary>
        /// Id of the order the request is about
        /// </summary>
        public long orderId { get; set; }

        /// <summary>
        /// Leaves orderId at 0.
        /// </summary>
        public BaseOrderRequest() { }

        public BaseOrderRequest(long orderId)
        {
            this.orderId = orderId;
        }
    }
}
