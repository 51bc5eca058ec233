/*
 * Service agent taking a store id; its callback receives the bags as a list of ScannedItem.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetBagsServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<List<ScannedItem>> callBack, long storeId);
    }
}
