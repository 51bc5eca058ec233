/*
 * Extends DefaultTopNavBar to satisfy IMainActivityTopNavBar, adding a virtual
 * InitializeBackButton that does nothing so subclasses can override it to set up the back button.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;
using Shared;
using com.mivalin.android.core.sdk;
using Android.Webkit;
using Android.Graphics;
using Android.Provider;
using Android.Views.InputMethods;
using Android.Support.V4.Content;

namespace com.mivalin.android.core
{
	public class MainActivityTopNavBar : DefaultTopNavBar, IMainActivityTopNavBar
	{
        public virtual void InitializeBackButton(View root) { }
	}
}
