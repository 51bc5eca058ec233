/*
 * Service agent taking a base URL and a barcode string; its callback receives a string result.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IItemImageServiceAgent : IServiceAgentBase
    {
        void Initialize(string baseUrl, string barcode, Action<string> callbackAction);
    }
}
