/*
 * Reads version strings from the package info. The short form is versionName with every "a"
 * removed, or an empty string if the lookup throws, and the combined form appends "a" to it. For
 * example, "1.2a" gives "1.2" and "1.2a".
 */
using System;
using Shared;
using Android.App;

namespace com.mivalin.android.core.sdk.Tools
{
    public class AndroidVersionProvider : IVersionProvider
    {
        public string provideShort()
        {
            try
            {
                return Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName.Replace("a", "");
            }
            catch
            {
            }
            return "";
        }

        public string provideBuild()
        {
            return "";
        }

        public string provideCombined()
        {
            return provideShort() + "a";
        }
    }
}
