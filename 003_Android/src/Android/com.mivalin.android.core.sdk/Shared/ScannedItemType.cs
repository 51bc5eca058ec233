using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    public enum ScannedItemType
    {
        UNIT,
        WEIGHTED,
        DEPARTMENT,
        FIXED_QUANTITY,
        OFFLINE,
        PACKAGE,
        BUNDLE
    }
}
