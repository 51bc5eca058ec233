/*
 * Service agent whose only input is a callback that receives a list of Store.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetAllStoresServiceAgent : IServiceAgentBase
    {
        void initialize(Action<List<Store>> successCallback);
    }
}
