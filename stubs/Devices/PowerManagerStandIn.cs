// Stands in for the device vendor's power control (com.mivalin.devices.api.IPowerManager): a reboot request is
// counted and shown, not carried out.
using System.Threading;
using com.mivalin.devices.api;

namespace com.mivalin.devices.standin
{
    public class PowerManagerStandIn : IPowerManager
    {
        private static int rebootRequests;

        public static int RebootRequests => Volatile.Read(ref rebootRequests);

        public void Reboot()
        {
            int count = Interlocked.Increment(ref rebootRequests);
            HostDevices.Show("reboot requested (" + count + "); not carried out");
        }
    }
}
