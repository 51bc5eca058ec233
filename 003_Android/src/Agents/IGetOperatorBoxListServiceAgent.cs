/*
 * Service agent taking a store id; its callback receives a list of SmartBox.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetOperatorBoxListServiceAgent : IServiceAgentBase
    {
        void Initialize(long storeId, Action<List<SmartBox> > callback);
    }
}
