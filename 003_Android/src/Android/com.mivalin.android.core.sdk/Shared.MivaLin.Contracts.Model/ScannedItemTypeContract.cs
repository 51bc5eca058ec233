/*
 * Wire form of scanned item types, with UNIT 0 to PACKAGE 5 as in ScannedItemType; ClientUnknown
 * is 6, which is BUNDLE there.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ScannedItemTypeContract
    {
        UNIT,
        WEIGHTED,
        DEPARTMENT,
        FIXED_QUANTITY,
        OFFLINE,
        PACKAGE,
        ClientUnknown // Default
    }
}
