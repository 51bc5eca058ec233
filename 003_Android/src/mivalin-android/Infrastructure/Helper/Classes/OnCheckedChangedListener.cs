/*
 * Passes a CompoundButton's new checked state to an Action<bool>; the button is not passed, and a
 * null action is ignored.
 */
using System;
using Android.Widget;
using Android.Runtime;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    public class OnCheckedChangedListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
    {
        Action<bool> DidChange;
        public OnCheckedChangedListener(Action<bool> DidChange)
        {
            this.DidChange = DidChange;
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            DidChange?.Invoke(isChecked);
        }
    }

}
