/*
 * Response carrying one cart on top of the fields BaseResponse provides.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class CartServiceResponse : BaseResponse
    {
        /// <summary>
        /// Cart (cart1RfidId,orderId)
        /// </summary>
        public CartContract cart { get; set; }
    }
}
