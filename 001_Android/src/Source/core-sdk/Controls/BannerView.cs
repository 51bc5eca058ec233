/*
 * FrameLayout whose init sets the background and shows one image centred on it in a wrap-content
 * ImageView.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk.Controls
{
	/// <summary>
	/// Banner container: a background with an image centred on it.
	/// </summary>
	public class BannerView : FrameLayout
	{
		ImageView imageView;

		/// <summary>
		/// The Android runtime uses this constructor to wrap an existing Java object.
		/// </summary>
		protected BannerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public BannerView(Context context) : base(context)
		{
		}

		public BannerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void init(Drawable background, int imageResource)
		{
			Background = background;
			// The ImageView is created and added only on the first init. Later calls swap the
			// image instead of stacking more views.
			if (imageView == null)
			{
				imageView = new ImageView(Context);
				AddView(imageView, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Center));
			}
			imageView.SetImageResource(imageResource);
		}
	}
}
