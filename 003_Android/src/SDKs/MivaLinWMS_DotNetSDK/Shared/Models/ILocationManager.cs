/*
 * Declares a single call that returns the last known Location.
 */
namespace Shared
{
    public interface ILocationManager
    {
        Location getLastLocation();
    }
}
