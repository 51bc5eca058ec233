/*
 * Wire form of the bags banner: StartShopping 0, EndShopping 1 and ClientUnkown 2, the number
 * ShoppingBagsBanner gives to NONE.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ShoppingBagsBannerContract
    {
        StartShopping,
        EndShopping,
        ClientUnkown  // Default
    }
}
