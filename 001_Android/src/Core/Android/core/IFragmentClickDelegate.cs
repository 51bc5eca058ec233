/*
 * Callback that receives a click on the given Android Fragment.
 */
namespace com.mivalin.android.core
{
    public interface IFragmentClickDelegate
    {
        void onClick(Android.App.Fragment fragment);
    }
}
