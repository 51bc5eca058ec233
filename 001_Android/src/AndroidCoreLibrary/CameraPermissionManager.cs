using Android;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Camera permission for the camera scanner: asks the top activity for it when it is not granted yet.
    /// </summary>
    public class CameraPermissionManager : IPermissionManager
    {
        private const int CameraPermissionRequestCode = 70001;

        public bool AskPermissionIfNeeded()
        {
            if (HasPermission())
            {
                return true;
            }

            Activity activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            ActivityCompat.RequestPermissions(activity, new string[] { Manifest.Permission.Camera }, CameraPermissionRequestCode);
            return false;
        }

        public bool HasPermission()
        {
            return ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.Camera) == Permission.Granted;
        }
    }
}
