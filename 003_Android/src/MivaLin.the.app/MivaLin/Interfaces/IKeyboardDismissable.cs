/*
 * Contract for views that can dismiss the on-screen keyboard.
 */
namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    public interface IKeyboardDismissable
    {
        void dismissKeyboard();
    }
}
