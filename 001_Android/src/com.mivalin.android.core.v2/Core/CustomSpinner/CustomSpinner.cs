/*
 * Extends Spinner to report when its dropdown opens and closes. A click sets an open flag and
 * notifies the listener. When the spinner's window regains focus with that flag set, the dropdown
 * counts as closed, so the flag is cleared and the listener is told. Initialize fills the adapter,
 * selects the last entry and installs a listener that pauses and resumes scanning when
 * MainActivity is on top.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Content;
using Java.Lang;
using Shared;
using SpinnerMode = Android.Widget.SpinnerMode;

namespace com.mivalin.android.core
{
    public class CustomSpinner : Spinner
    {
        private ArrayAdapter<string> spinnerArrayAdapter;

        public CustomSpinner(Context context, List<int> values) : base(context)
        {
        }

        public CustomSpinner(Context context, IAttributeSet attrs, int defStyleAttr, SpinnerMode mode)
            : base(context, attrs, defStyleAttr, mode)
        {
        }

        public CustomSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CustomSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomSpinner(Context context, SpinnerMode mode) : base(context, mode)
        {
        }

        private OnSpinnerEventsListener Listener;
        /// <summary>
        /// Set by PerformClick and cleared by PerformClosedEvent. It guards OnWindowFocusChanged,
        /// so a focus change without an earlier open raises no close event.
        /// </summary>
        private bool OpenInitiated = false;

        public interface OnSpinnerEventsListener
        {
            void OnSpinnerOpened();

            void OnSpinnerClosed();
        }

        public override bool PerformClick()
        {
            // The flag and the open notification come before base.PerformClick, which shows the
            // dropdown.
            OpenInitiated = true;

            if (Listener != null)
            {
                Listener.OnSpinnerOpened();
            }

            return base.PerformClick();
        }
       
        public void SetSpinnerEventsListener(OnSpinnerEventsListener onSpinnerEventsListener)
        {
            Listener = onSpinnerEventsListener;
        }
       
        public void PerformClosedEvent()
        {
            OpenInitiated = false;

            if (Listener != null)
            {
                Listener.OnSpinnerClosed();
            }
        }

        public bool HasBeenOpened()
        {
            return OpenInitiated;
        }

        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);

            // Focus alone is not enough, because the flag must also be set. Each open therefore
            // yields at most one close event.
            if (HasBeenOpened() && hasWindowFocus)
            {
                PerformClosedEvent();
            }
        }

        public void Initialize(List<int> values)
        {
            spinnerArrayAdapter = new ArrayAdapter<string>(Context, Resource.Layout.spinner_closed_text_view);
            spinnerArrayAdapter.SetDropDownViewResource(Resource.Layout.spinner_text_view);
            spinnerArrayAdapter.AddAll(values);
            Adapter = spinnerArrayAdapter;
            
            SetSpinnerOpenedClosedListener();
        }

        public void SetSpinnerOpenedClosedListener()
        {
            // Selects the last entry, e.g. with values 5, 10 and 20, Count is 3 and index 2 (the
            // entry for 20) is selected.
            SetSelection(Count - 1);
            SetSpinnerEventsListener(new CustomSpinnerEventListener());
        }

        public class CustomSpinnerEventListener : OnSpinnerEventsListener
        {
            public void OnSpinnerClosed()
            {
                var topActivity = SmartResolver.GetInstance<com.mivalin.android.core.sdk.ITopActivity>().getTopActivity();
                // Acts only when the current top activity is a MainActivity; on any other screen,
                // opening or closing the spinner leaves scanning as it is.
                if (topActivity is MainActivity)
                {
                    ((MainActivity) topActivity).ResumeScanning();
                }
            }

            public void OnSpinnerOpened()
            {
                var topActivity = SmartResolver.GetInstance<com.mivalin.android.core.sdk.ITopActivity>().getTopActivity();
                if (topActivity is MainActivity)
                {
                    ((MainActivity) topActivity).PauseScanning();
                }
            }
        }
    }
}
