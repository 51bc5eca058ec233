/*
 * Consumes every touch event by returning true, so the view it is attached to never handles
 * touches itself.
 */
using Android.Views;
using Android.Webkit;

namespace com.mivalin.android.core.sdk
{
  public class WebViewOnTouchListener : Java.Lang.Object, View.IOnTouchListener
  {
    public bool OnTouch(View v, MotionEvent e)
    {
      return true;
    }
  }
}
