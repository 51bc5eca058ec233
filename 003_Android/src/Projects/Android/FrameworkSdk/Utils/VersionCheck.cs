/*
 * SDK level checks, plus a helper that creates an alert dialog themed by platform level.
 */
using Android.App;
using Android.OS;

namespace com.mivalin.android.core.sdk
{
  public class VersionCheck
  {
    /// <summary>
    /// Inclusive: returns true when the device runs exactly minVersion.
    /// </summary>
    public static bool IsVersionSdkAbove(BuildVersionCodes minVersion)
    {
      return (int)Build.VERSION.SdkInt >= (int)minVersion;
    }

    public static bool IsVersionSdkBelow(BuildVersionCodes maxVersion)
    {
      // Strict: returns false when the device runs exactly maxVersion.
      return (int)Build.VERSION.SdkInt < (int)maxVersion;
    }

    /// <summary>
    /// Returns the created dialog, not a builder. On Lollipop and later it uses the numeric theme
    /// id below, otherwise the Holo light theme.
    /// </summary>
    public static AlertDialog GetBuilder(Activity activity)
    {
      AlertDialog.Builder builder;
      if (IsVersionSdkAbove(BuildVersionCodes.Lollipop))
      {
        builder = new AlertDialog.Builder(activity, 16974394);
      }
      else
      {
        builder = new AlertDialog.Builder(activity, AlertDialog.ThemeHoloLight);
      }
      return builder.Create();
    }

    public static AlertDialog GetBuilderOld(Activity activity)
    {
      return new AlertDialog.Builder(activity, AlertDialog.ThemeHoloLight).Create();
    }
  }
}
