/*
 * Row kinds of the scanned-items list; their values run 0 to 6 in declaration order, so reordering
 * them changes the values.
 */
namespace com.mivalin.android.core
{
    public enum RowTypes
    {
        COLLAPSED_ITEM,
        SELECTED_UNIT_ITEM,
        SELECTED_WEIGHTED_ITEM,
        SELECTED_DEPARTMENT_ITEM,
        SELECTED_FIXED_QUANTITY_ITEM,
        SELECTED_COMBINED_ITEM,
        FOOTER_VIEW
    }
}
