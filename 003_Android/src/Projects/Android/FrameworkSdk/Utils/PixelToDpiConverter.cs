/*
 * Converts pixels to dp using the app's display density.
 */
using Android.App;
using System;

namespace com.mivalin.android.core.sdk
{
  public class PixelToDpiConverter
  {
    /// <summary>
    /// Convert pixels to dpi
    /// </summary>
    public static float Convert(float pixel)
    {
      var scale = Application.Context.Resources.DisplayMetrics.Density;
      // Rounded to a whole dp despite the float result: 25px at density 2 is 12.5, which rounds to
      // even, giving 12.
      return (float)System.Math.Round((pixel / scale));
    }
  }
}
