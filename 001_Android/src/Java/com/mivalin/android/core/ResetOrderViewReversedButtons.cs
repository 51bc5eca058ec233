/*
 * ConfirmView for reset-order prompts with its button order reversed.
 */
using Android.App;

namespace com.mivalin.android.core
{
    public class ResetOrderViewReversedButtons : ConfirmView, IResetOrderView
    {
        protected override bool shouldReverseButtonOrder() {
            return true;
        }
    }
}
