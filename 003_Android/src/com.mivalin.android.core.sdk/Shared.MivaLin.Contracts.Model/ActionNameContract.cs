/*
 * Names of actions in JSON contracts: ValidationOverride 0, PriceOverride 1, DepartmentSale 2,
 * ClientUnknown 3.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ActionNameContract
    {
        ValidationOverride,
        PriceOverride,
        DepartmentSale,
        ClientUnknown  // Default
    }
}
