/*
 * Posts an array of carts to the save-cart URL and returns the saved cart ids to the caller.
 * initialize must run first because it resolves the URL. The server reply is a list of nullable
 * ids, which the success callback narrows to plain longs before invoking the caller's callback.
 */
using System.Threading.Tasks;

using com.mivalin.Sampling.core.Contract;
using Shared;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin;
using MivaLin.ServiceAgent;
using System;
using System.Collections.Generic;

namespace com.mivalin.Sampling.core
{
    public class SaveCartServiceAgent : ServiceAgentBase<List<long?>>, ISaveCartServiceAgent
    {
        Cart[] carts;
        Action<List<long>> cartIdsCallback;

        string url;

        public void initialize(Cart[] carts, Action<List<long>> cartIdsCallback)
        {
            this.carts = carts;
            this.cartIdsCallback = cartIdsCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetSaveCartFullURL();
        }

        public async new Task Execute()
        {
            var httpParamenters = new HttpClientParameters(url, carts);
            await GeneralAsyncLoad(httpParamenters, successCallback);
        }

        void successCallback(List<long?> cartIds)
        {
            // Null ids are dropped rather than kept in place, so [5, null, 7] becomes [5, 7].
            // Positions in the result then no longer line up with the carts array.
            List<long> castedCartIds = new List<long>();
           
            foreach (var value in cartIds)
            {
                if (value != null)
                {
                    castedCartIds.Add((long)value);
                }
            }
            cartIdsCallback?.Invoke(castedCartIds);
        }

    }
}
