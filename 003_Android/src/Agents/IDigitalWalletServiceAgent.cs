using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    // used to generate external checkout Deep Link
    public interface IDigitalWalletServiceAgent : IServiceAgentBase
    {
        /// <summary>
        /// The deep link is not returned but passed to the callback, so callers continue from
        /// inside it.
        /// </summary>
        void Initialize(long orderId, Action<ExternalCheckoutDeepLink> callbackAction);
    }
}
