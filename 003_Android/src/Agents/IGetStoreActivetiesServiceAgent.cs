/*
 * Service agent taking a user id and a version flag; its third parameter is the callback that
 * receives a list of StoreActivity.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetStoreActivetiesServiceAgent : IServiceAgentBase
    {
        void Initialize(long userId, bool isV4, Action<List<StoreActivity> > storeActivities);
    }
}
