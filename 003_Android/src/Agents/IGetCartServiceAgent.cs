/*
 * Service agent that takes a cart SmartBarcode and passes the resulting Cart to its callback.
 */
using System;
using com.mivalin.devices.api;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetCartServiceAgent : IServiceAgentBase
    {
        void Initialize(SmartBarcode cartBarcode, Action<Cart> callbackAction);
    }
}
