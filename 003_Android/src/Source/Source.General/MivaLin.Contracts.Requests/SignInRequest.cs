namespace Shared.MivaLin.Contracts.Requests
{
    public class SignInRequest
    {
        /// <summary>
        /// Unique id of the device
        /// </summary>
        public string uuid { get; set; }

        /// <summary>
        /// Version of the app on the device
        /// </summary>
        public string appVersion { get; set; }

        /// <summary>
        /// Type of the device (Android, Zebra, iOS)
        /// </summary>
        public string deviceType { get; set; }

        /// <summary>
        /// Last known location of the device
        /// </summary>
        public Location location { get; set; }

        public string macAddress { get; set; }

        /// <summary>
        /// Stores the five values as given; the class itself requires none of them.
        /// </summary>
        public SignInRequest(string uuid, string appVersion, string deviceType, Location location, string macAddress)
        {
            this.uuid = uuid;
            this.appVersion = appVersion;
            this.deviceType = deviceType;
            this.location = location;
            this.macAddress = macAddress;
        }
    }
}
