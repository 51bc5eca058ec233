/*
 * Response listing shopping bags in a public field, not a property.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Responses
{
    public class ShoppingBagResponse : BaseResponse
    {
        public List<ShoppingBagContract> shoppingBags;
    }
}
