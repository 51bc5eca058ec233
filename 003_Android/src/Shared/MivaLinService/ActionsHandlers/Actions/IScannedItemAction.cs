/*
 * Follows the same shape as the shopper action pair, plus a configure overload taking
 * shouldCreateFakeOrder. The action binds a configurator, exposes it back, and turns a barcode
 * entry into an ActionHandlerOutcome.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
    public interface IScannedItemActionConfigurator
    {
        HttpClientParameters httpParameters { get; set; }

        IServiceAgentBase agent { get; set; }

        void configure(HttpClientParameters param);

        /// <param name="shouldCreateFakeOrder">if true, the handling of agent for IsOffline doesn't decrement offlineAccumulatedCounter</param>
        void configure(HttpClientParameters param, bool shouldCreateFakeOrder);

        ActionHandlerOutcome handle();
    }

    public interface IScannedItemAction
    {
        void bind(IScannedItemActionConfigurator configurator);

        IScannedItemActionConfigurator getConfigurator();

        ActionHandlerOutcome execute(BarcodeEntryParameters param);
    }
}
