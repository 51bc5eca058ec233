/*
 * A ConfirmView usable wherever an IResetOrderView is resolved, unchanged.
 */
using Android.App;

namespace com.mivalin.android.core
{
    public class ResetOrderConfirmView : ConfirmView, IResetOrderView
    {
        public ResetOrderConfirmView() { }
    }
}
