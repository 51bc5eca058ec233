/*
 * Service agent that takes no input besides its callback, which receives a list of Department.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetDepartmentsServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<List<Department>> callbackAction);
    }
}
