using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    /// <summary>
    /// Response for a request with a user with a shopper details
    /// </summary>
    public class ShopperResponse : BaseResponse
    {
        /// <summary>
        /// the user shopper, the user data is filled in the authenticate
        /// </summary>
        public ShopperContract shopper { get; set; }
    }
}
