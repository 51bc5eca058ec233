namespace com.mivalin.android.core.sdk
{
    public interface ISmartActionModeCallback : Android.Views.ActionMode.ICallback
    {
    }
}
