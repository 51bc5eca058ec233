/*
 * Wraps LinearLayout and maps two boolean properties onto its Visibility. The constructors only
 * forward to the base overloads, including the handle-based one the Android runtime uses when
 * wrapping an existing Java object. Both properties read true only when the layout is Visible.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core {

    public class CustomLinearLayout: LinearLayout {
        public CustomLinearLayout(Context context): base(context) {}

        public CustomLinearLayout(Context context, IAttributeSet attrs): base(context, attrs) {}

        public CustomLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr): base(context, attrs, defStyleAttr) {}

        public CustomLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes): base(context, attrs, defStyleAttr, defStyleRes) {}

        protected CustomLinearLayout(IntPtr javaReference, JniHandleOwnership transfer): base(javaReference, transfer) {}

        public bool Hidden {
            get {
                return this.Visibility == ViewStates.Visible;
            }
            // Setting true shows the layout; setting false uses Gone, so the layout also gives up
            // its space in the parent.
            set {
                if(value)
                    this.Visibility = ViewStates.Visible;
                else
                    this.Visibility = ViewStates.Gone;
            }
        }

        public bool ReverseHidden {
            get {
                return this.Visibility == ViewStates.Visible;
            }
            // Unlike Hidden, false uses Invisible, so the layout stays hidden but keeps its space
            // in the parent.
            set {
                if(value)
                    this.Visibility = ViewStates.Visible;
                else
                    this.Visibility = ViewStates.Invisible;
            }
        }
    }
}
