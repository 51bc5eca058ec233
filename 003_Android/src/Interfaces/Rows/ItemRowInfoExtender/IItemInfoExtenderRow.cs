/*
 * Row contract that exposes an extra-info text view, an optional text color for it, and whether
 * the extra-info label is hidden.
 */
using Android.Graphics;

namespace com.mivalin.android.core.sdk
{
    public interface IItemInfoExtenderRow
    {
        public SmartPlaceHolderTextView getExtraInfoTextView();
        public Color? getExtraInfoTextColor();
        public bool isExtraInfoLabelHidden();

    }
}
