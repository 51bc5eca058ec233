/*
 * Holds an IP address and port, plus a flag taken from lastIpWasInvalid and exposed as isInvalid.
 */
namespace Shared {
    public class ChooseIpPrefs {
        public bool isInvalid { get; }
        public string ipAddress { get; }
        public int port { get; }

        public ChooseIpPrefs(bool lastIpWasInvalid, string ipAddress, int port) {
            isInvalid = lastIpWasInvalid;
            this.ipAddress = ipAddress;
            this.port = port;
        }
    }
}
