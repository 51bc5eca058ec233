/*
 * Item row extension for the admin products tab that adds a per-unit text view.
 */
namespace com.mivalin.android.core.sdk
{
    public interface IAdminProductsTabItemInfoExtenderRow : IItemInfoExtenderRow
    {
        SmartTextView getPerUnitTextView();
    }
}
