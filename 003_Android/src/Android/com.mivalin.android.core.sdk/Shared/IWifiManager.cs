/*
 * Reports whether Wi-Fi is connected and asks it to reconnect.
 */
namespace Shared
{
    public interface IWifiManager
    {
        bool isConnected();

        void Reconnect();
    }
}
