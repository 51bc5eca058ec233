/*
 * Asks through a confirm popup whose OK key is goToSettings whether to open Wi-Fi settings. On
 * confirm it launches the system Wi-Fi picker from the top activity, and completion runs in either
 * case.
 */
using Android.App;
using Android.Content;
using System;

namespace com.mivalin.android.core
{
    public class WifiPopupView : Shared.MivaLin.Popups.IWifiPopupView
    {
        public void show(string messageParam, Action completion)
        {
            var exc = new Shared.WifiAvailableConfirmException();
            exc.okKey = "goToSettings";
            Shared.SmartPopup.Instance.Confirm(exc, messageParam, (confirm) => {
                if (confirm)
                {
                    var activity = Shared.SmartResolver.GetInstance<sdk.ITopActivity>().getTopActivity();
                    activity.StartActivity(new Intent("android.net.wifi.PICK_WIFI_NETWORK"));
                }
                completion();
            });
        }
    }
}
