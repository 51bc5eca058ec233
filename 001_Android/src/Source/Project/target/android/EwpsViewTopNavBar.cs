/*
 * Top bar implementation whose virtual InitializeBackButton does nothing until a subclass
 * overrides it.
 */
using Shared;
using Android.Util;
using com.mivalin.android.core.sdk;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Support.V4.Widget;

namespace com.mivalin.android.core
{
    public class EwpsViewTopNavBar : IEwpsViewTopNavBar
	{
        public virtual void InitializeBackButton(View root) { }
	}
}
