/*
 * Copies the URL, port, username and password from a pub/sub configuration contract into the
 * model, returning null for a null contract.
 */
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Converters.App
{
    public class PubSubConfigurationConverter
    {
        public PubSubConfiguration convert(PubSubConfigurationDataContract contract)
        {
            if (contract == null)
            {
                return null;
            }

            return new PubSubConfiguration(contract.pubsubUrl, contract.pubsubPort, contract.pubsubUsername, contract.pubsubPassword);
        }
    }
}
