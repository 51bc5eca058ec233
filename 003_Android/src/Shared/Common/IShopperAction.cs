/*
 * Pairs a configurator, which holds HTTP parameters and a service agent and produces an outcome
 * from handle, with a shopper action that binds a configurator and executes a barcode entry.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
    public interface IShopperActionConfigurator
    {
        HttpClientParameters httpParameters { get; set; }

        IServiceAgentBase agent { get; set; }

        void configure(HttpClientParameters param);

        ActionHandlerOutcome handle();
    }

    public interface IShopperAction
    {
        void bind(IShopperActionConfigurator configurator);

        IShopperActionConfigurator getConfigurator();

        ActionHandlerOutcome execute(BarcodeEntryParameters param);
    }
}
