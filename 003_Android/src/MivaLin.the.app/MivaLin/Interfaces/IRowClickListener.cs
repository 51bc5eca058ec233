/*
 * Maps a given input type to a restricted input type for an edit text.
 */
using Android.Views;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public interface ISmartEdittextInputType
    {
        Android.Text.InputTypes getRestrictedInputType(Android.Text.InputTypes editText);
    }
}
