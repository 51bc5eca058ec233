/*
 * Sets up approval of one intervention on an order by an approver, answering with a SmartOrder and
 * a Shopper.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IApproveInterventionServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long interventionId, string approverId, Action<SmartOrder, Shared.Shopper> callbackAction);
    }
}
