/*
 * Scanned item kinds; UNIT to PACKAGE (0 to 5) match ScannedItemTypeContract, while BUNDLE to
 * LOCKED_PRODUCT (6 to 9) are local.
 */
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
        BUNDLE,
        CashRegister,
        Courtesy,
        LOCKED_PRODUCT,
        /// <summary>
        /// Every name from here on is an alias of an earlier value; for example, ByWeight and
        /// RegularWeighted are both 1.
        /// </summary>
        ByWeight = WEIGHTED,
        Weighted = WEIGHTED,
        WeightedItem = WEIGHTED,
        RegularWeighted = WEIGHTED,
        UnitItem = UNIT,
        QuantityItem = FIXED_QUANTITY,
        FixedQuantityItem = FIXED_QUANTITY,
        DepartmentItem = DEPARTMENT,
        OfflineItem = OFFLINE,
        OfflineMode = OFFLINE,
        CombinedItem = BUNDLE
    }
}
