/*
 * Carries pub/sub connection settings: host URL, numeric port, username and password, each a
 * settable property.
 */
namespace Shared.MivaLin.Contracts.Model.App
{
    public class PubSubConfigurationDataContract
    {
        public string pubsubUrl { get; set; }

        public int pubsubPort { get; set; }

        public string pubsubUsername { get; set; }

        public string pubsubPassword { get; set; }
    }
}
