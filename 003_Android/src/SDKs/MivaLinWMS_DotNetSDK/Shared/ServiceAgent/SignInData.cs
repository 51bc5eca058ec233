/*
 * Immutable sign-in values set once in the constructor; the device type may be null, and
 * SignInV3ActionHandler passes the whole object to its service agent.
 */
using Shared;

namespace Shared
{
    public class SignInData
    {
        public string appVersion { get; }
        public string uuid { get; }
        public DeviceType? deviceType { get; }
        public string macAddress { get; }

        public SignInData(string appVersion, string uuid, DeviceType? deviceType, string macAddress)
        {
            this.appVersion = appVersion;
            this.uuid = uuid;
            this.deviceType = deviceType;
            this.macAddress = macAddress;
        }
    }
}
