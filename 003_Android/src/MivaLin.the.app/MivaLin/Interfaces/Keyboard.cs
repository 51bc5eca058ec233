/*
 * Enum of the two keyboard states, OnShow and OnHide.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
	public enum Keyboard
	{
		OnShow, OnHide
	}
}
