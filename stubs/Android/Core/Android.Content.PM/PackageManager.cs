// Stand-in for the Android platform: Android.Content.PM (package info, permissions, orientation).
using System;

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, Locked = 14 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128, Permissions = 4096 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, Keyboard = 16, KeyboardHidden = 32, Locale = 4, UiMode = 512 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode => VersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The app's version as the host sets it (from the manifest); "1.0" by default.</summary>
        public static string VersionName { get; set; } = "1.0";
        public static int VersionCode { get; set; } = 1;

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { PackageName = packageName, VersionName = VersionName, VersionCode = VersionCode };

        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);

        /// <summary>
        /// Every permission is reported granted here, while Android reports Denied for one the
        /// package does not hold.
        /// </summary>
        public Permission CheckPermission(string permName, string packageName) => Permission.Granted;

        public Intent GetLaunchIntentForPackage(string packageName) => null;
    }
}
