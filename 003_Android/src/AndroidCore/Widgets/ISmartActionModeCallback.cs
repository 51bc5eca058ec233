/*
 * Empty marker interface for the app's action-mode callbacks.
 */
namespace com.mivalin.android.core.sdk
{
    public interface ISmartActionModeCallback
    {
    }
}
