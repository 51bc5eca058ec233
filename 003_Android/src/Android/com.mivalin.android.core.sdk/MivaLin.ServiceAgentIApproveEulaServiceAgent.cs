/*
 * Sets up EULA approval for a customer id, with a completion callback that takes a Shopper.
 */
using System;

using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IApproveEulaServiceAgent: IServiceAgentBase
    {
        void initialize(string customerId, Action<Shopper> completion);
    }
}
