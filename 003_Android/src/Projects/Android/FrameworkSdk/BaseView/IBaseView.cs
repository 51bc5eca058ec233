/*
 * Ties an MvvmCross view to its view-model type without adding any members.
 */
namespace com.mivalin.android.core.sdk
{
    public interface IBaseView<TViewModel> : MvvmCross.Views.IMvxView<TViewModel>
    {
    }
}
