/*
 * Reports no location at all. Start and requestLocation raise onLocationUpdate with a null
 * location, getLastLocation returns null and the permission check answers false.
 */
using System;

namespace Shared
{
    public class DummyLocationManager : ILocationManager
    {
        public event EventHandler<Location> onLocationUpdate;

        public void Start()
        {
            onLocationUpdate?.Invoke(this, null);
        }

        public Location getLastLocation()
        {
            return null;
        }

        public void requestLocation()
        {
            onLocationUpdate?.Invoke(this, null);
        }

        public void checkPermissionAsync(Action<bool> completionHandler)
        {
            completionHandler(false);
        }
    }
}
