/*
 * Service agent taking a star rating as a double, free text and an order id, with a success
 * callback that has no arguments.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IShoppingExperienceServiceAgent : IServiceAgentBase
    {
        void Initialize(double stars, string text, long orderId, Action successCallback);
    }
}
