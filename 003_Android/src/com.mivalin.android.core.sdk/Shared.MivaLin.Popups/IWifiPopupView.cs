/*
 * Shows the Wi-Fi popup with a message parameter and a completion callback.
 */
using System;

namespace Shared.MivaLin.Popups
{
    public interface IWifiPopupView
    {
        void show(string messageParam, Action completion);
    }
}
