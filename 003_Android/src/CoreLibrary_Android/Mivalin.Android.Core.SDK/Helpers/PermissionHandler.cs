/*
 * Declares a public class with no fields, methods or constructors.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V4.App;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class PermissionHandler
    {
    }
}
