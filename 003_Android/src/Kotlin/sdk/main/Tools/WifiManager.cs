/*
 * Implements IWifiManager on Android: isConnected reports whether the active network is of Wi-Fi
 * type, and Reconnect does nothing.
 */
using System;
using Shared;
using Android.Net;
using Android.App;

namespace com.mivalin.android.core.sdk.Tools
{
    public class WifiManager : IWifiManager
    {
        public void Reconnect()
        {
        }

        public Boolean isConnected()
        {
            var cm = (ConnectivityManager)Application.Context.GetSystemService(
                Android.Content.Context.ConnectivityService);
            if (cm == null)
            {
                return false;
            }

            var network = cm.ActiveNetworkInfo;
            // With no active network, the null-conditional gives null, which does not equal Wifi,
            // so the result is false.
            return network?.Type == ConnectivityType.Wifi;
        }
    }
}
