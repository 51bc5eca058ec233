/*
 * Holds an IP address string and a port, both fixed at construction.
 */
namespace Shared {
    public class SmartIpAddress {
        public string ipAddress { get; }
        public int port { get; }

        public SmartIpAddress(string ipAddress, int port) {
            this.ipAddress = ipAddress;
            this.port = port;
        }
    }
}
