/*
 * TextWatcher that forwards text changes to up to three callbacks. The parameterless and string
 * actions run on each OnTextChanged, and the IEditable action runs on AfterTextChanged. The fluent
 * afterTextChanged and onTextChanged methods set callbacks after construction and return the same
 * instance for chaining. INoCopySpan keeps the watcher from being copied along with the text's
 * spans.
 */
using System;
using Android.Runtime;
using Android.Text;
using Java.Lang;
using Object = Java.Lang.Object;
using String = System.String;
using Boolean = System.Boolean;

namespace com.mivalin.android.core.sdk
{
    public class OnEditTextChangeListener : Object, ITextWatcher, INoCopySpan
    {
        Action action;
        Action<String> stringAction;
        Action<IEditable> afterTextChangedAction;
        public OnEditTextChangeListener()
        {
        }


        public OnEditTextChangeListener(Action action)
        {
            this.action = action;
        }

        public OnEditTextChangeListener(Action<String> action)
        {
            stringAction = action;
        }

        public OnEditTextChangeListener(Action<IEditable> action)
        {
            afterTextChangedAction = action;
        }
        /// <summary>
        /// Replaces any IEditable action given to the constructor.
        /// </summary>
        public OnEditTextChangeListener afterTextChanged(Action<IEditable> action)
        {
            afterTextChangedAction = action;
            return this;
        }
        /// <summary>
        /// Replaces any string action given to the constructor.
        /// </summary>
        public OnEditTextChangeListener onTextChanged(Action<String> action)
        {
            stringAction = action;
            return this;
        }
        public void AfterTextChanged(IEditable s)
        {
            afterTextChangedAction?.Invoke(s);
        }

        /// <summary>
        /// There is no callback for this event.
        /// </summary>
        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {

        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            action?.Invoke();
            // Passes the full current text as a string, not just the changed range.
            stringAction?.Invoke(s.ToString());
        }
    }

}
