/*
 * Converts dp to whole pixels using the app's display density.
 */
using Android.App;

namespace com.mivalin.android.core.sdk
{
  public class DpiToPixelConverter
  {
    /// <summary>
    /// Convert dpi to pixels
    /// </summary>
    public static int Convert(float dp)
    {
      var scale = Application.Context.Resources.DisplayMetrics.Density;
      // Math.Round rounds halves to even: at density 1.5, 3dp gives 4.5, which returns 4.
      return (int)System.Math.Round(dp * scale);
    }
  }
}
