/*
 * Service agent taking a barcode string and a callback that carries no result value.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IManagerApprovalCheckServiceAgent : IServiceAgentBase
    {
        void initialize(string barcode, Action callback);
    }
}
