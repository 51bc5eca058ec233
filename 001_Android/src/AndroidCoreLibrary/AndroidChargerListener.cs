/*
 * Watches battery-changed broadcasts and keeps the device manager's battery fields current.
 * Register subscribes this receiver. Each OnReceive then takes a lock on AppManager.instance and
 * does one of two things. If the charge is below 6% and the status is not Charging, it unregisters
 * itself and asks IPowerManager to reboot. Otherwise it copies level, scale and a charging flag
 * into IDeviceManager. IsCharging works separately by reading the last sticky broadcast on demand.
 */
using Android.App;
using Android.Content;
using Android.OS;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Interfaces;

namespace com.mivalin.android.core
{
    public class ChargerListener : BroadcastReceiver
    {
        public bool IsCharging()
        {
            var status = getBatteryStatusIntent();
            int chargerType = status.GetIntExtra("plugged", -1);
            // A missing "plugged" extra counts as not charging. A value of 0, meaning on battery,
            // matches none of the three sources below and also yields false.
            if (chargerType == -1)
            {
                return false;
            }

            var plugged = (BatteryPlugged)chargerType;
            bool isCharging = plugged == BatteryPlugged.Ac
                           || plugged == BatteryPlugged.Usb
                           || plugged == BatteryPlugged.Wireless;

            return isCharging;
        }

        public void Register()
        {
            var intentFilter = new IntentFilter(Intent.ActionBatteryChanged);
            Application.Context.RegisterReceiver(this, intentFilter);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            lock (AppManager.instance)
            {
                var status = intent.GetIntExtra("status", -1);
                if (status == -1)
                {
                    return;
                }

                var statusEnum = (BatteryStatus)status;
                var level = intent.GetIntExtra("level", -1);
                var scale = intent.GetIntExtra("scale", -1);
                // Example: level 5 and scale 100 give 5f, which is under the 6f threshold.
                var batteryPct = level * 100f / scale;

                if (batteryPct < 6f && statusEnum != BatteryStatus.Charging)
                {
                    // Unregistering before the reboot stops further broadcasts from reaching this
                    // receiver, so this branch runs at most once per Register call.
                    Application.Context.UnregisterReceiver(this);

                    var powerManager = SmartResolver.GetInstance<IPowerManager>();
                    if (powerManager == null)
                    {
                        return;
                    }

                    powerManager.Reboot();
                    return;
                }

                IDeviceManager deviceManager = SmartResolver.GetInstance<IDeviceManager>();

                if (deviceManager != null)
                {
                    // The raw scale goes into batteryHealth and the raw level into batteryPercent,
                    // not the computed percentage. Full counts as charging here, unlike the reboot
                    // check above.
                    deviceManager.batteryHealth = scale;
                    deviceManager.batteryPercent = level;
                    deviceManager.isCharging = (statusEnum == BatteryStatus.Charging || statusEnum == BatteryStatus.Full);
                }
            }
        }

        private Intent getBatteryStatusIntent()
        {
            var intentFilter = new IntentFilter(Intent.ActionBatteryChanged);
            // Registering a null receiver for this sticky action returns the most recent battery
            // intent without subscribing anything.
            return Application.Context.RegisterReceiver(null, intentFilter);
        }
    }
}
