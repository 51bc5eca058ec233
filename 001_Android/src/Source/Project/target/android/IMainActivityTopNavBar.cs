/*
 * Sets up the back button inside the given root View of the main activity's top bar.
 */
using Android.Views;

namespace com.mivalin.android.core
{
    public interface IMainActivityTopNavBar
    {
        void InitializeBackButton(View root);
    }
}
