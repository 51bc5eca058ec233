/*
 * Gives setup implementations a single parameterless Register call.
 */
namespace Shared.MivaLin.Contracts
{
    public interface ISetupContract
    {
        void Register();
    }
}
