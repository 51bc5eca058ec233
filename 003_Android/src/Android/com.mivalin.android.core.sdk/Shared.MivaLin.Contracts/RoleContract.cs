/*
 * Wire form of user roles, numbered 0 to 4 in the same order as Role, plus ClientUnknown at 5.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum RoleContract
    {
        ROLE_SUPERVISOR,
        ROLE_ADMIN,
        ROLE_SDK,
        ROLE_SAMPLER,
        RETAILER_ADMIN_RO,
        ClientUnknown // Default
    }
}
