/*
 * Disposable top bar of the scan-cart view that tells whether it shows a back button.
 */
namespace com.mivalin.android.core
{
    public interface IScanCartTopNavBar : System.IDisposable
    {
        bool showBackButton();
    }
}
