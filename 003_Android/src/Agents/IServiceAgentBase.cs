/*
 * Base contract the agent interfaces extend: Execute returns a Task for the agent's work, and
 * Cancel cancels it.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent.Google;

namespace MivaLin.ServiceAgent
{
    public interface IServiceAgentBase
    {
        Task Execute();

        void Cancel();
    }
}
