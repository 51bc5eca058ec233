/*
 * ToggleButton with lowercase wrappers for the checked state and the listener. Its nested listener
 * turns Android's callback into an Action that receives the button and the new state.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public class SmartToggleButton : ToggleButton
    {
        public SmartToggleButton(Context context) : base(context)
        {
        }

        public SmartToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void setIsChecked(bool isChecked)
        {
            // Setting Checked to a new value also fires the checked-change listener.
            Checked = isChecked;
        }

        public void setOnCheckedChangeListener(OnCheckedChangeListener listener)
        {
            SetOnCheckedChangeListener(listener);
        }

        /// <summary>
        /// The listener derives from Java.Lang.Object because it implements a Java interface that
        /// Android calls.
        /// </summary>
        public class OnCheckedChangeListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            private readonly Action<SmartToggleButton, bool> onCheckedChanged;

            public OnCheckedChangeListener(Action<SmartToggleButton, bool> onCheckedChanged)
            {
                this.onCheckedChanged = onCheckedChanged;
            }

            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                // The cast gives null when the listener is attached to a CompoundButton that is
                // not a SmartToggleButton.
                onCheckedChanged?.Invoke(buttonView as SmartToggleButton, isChecked);
            }
        }
    }
}
